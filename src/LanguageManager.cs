/*
 * Loads localized strings from the Resources text asset "Language/Source" when the component wakes
 * and keeps them in m_Keys under the hash code of "<language>_<key>". GetTextValue looks up the
 * current language first and then English. If neither has the key, it returns "???" followed by
 * the key. ChangeLanguage can reload the source, switches the language and makes every
 * LocalizedText in the scene translate again. Load2 reads a flat array with one entry per key, and
 * Load1 reads nested dictionaries. Both fill the same table.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class LanguageData1
{
	public Dictionary<string, Dictionary<string, string>> Languages;
}

[Serializable]
public class LanguageDataEntity2
{
	public string Key;

	public string English;

	public string Arabic;

	public string French;

	public string German;

	public string Italian;

	public string Portuguese;

	public string Russian;

	public string Spanish;
}

[Serializable]
public class LanguageData2
{
	public LanguageDataEntity2[] Languages;
}

public class LanguageManager : AdvancedMonoBehaviour
{
	public static LanguageManager Instance;

	protected SystemLanguage m_Language;

	protected SystemLanguage m_DefaultLanguage = SystemLanguage.English;

	/// <summary>
	/// The keys are string hash codes, so two strings with equal hashes share a slot. Entries are
	/// never cleared, so a reload overwrites the table rather than replacing it.
	/// </summary>
	protected Dictionary<int, string> m_Keys = new Dictionary<int, string>();

	protected void Awake()
	{
		InstanceStart<LanguageManager>(ref Instance);
		m_Language = Application.systemLanguage;
		Load();
	}

	protected void Load()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("Language/Source");
		Load2(textAsset.text, encoded: false);
	}

	protected void OnDestroy()
	{
		InstanceStop<LanguageManager>(ref Instance);
	}

	public void ChangeLanguage(SystemLanguage l, bool load)
	{
		if (load)
		{
			Load();
		}
		m_Language = l;
		LocalizedText[] array = UnityEngine.Object.FindObjectsOfType<LocalizedText>();
		foreach (LocalizedText localizedText in array)
		{
			localizedText.Translate();
		}
	}

	public string GetTextValue(string k, out SystemLanguage l)
	{
		l = m_Language;
		// The enum name forms the prefix. For example, French with key "Play" looks up the hash of
		// "French_Play" and, if that is absent, the hash of "English_Play".
		int hashCode = (l + "_" + k).GetHashCode();
		if (!m_Keys.ContainsKey(hashCode))
		{
			l = m_DefaultLanguage;
			hashCode = (l + "_" + k).GetHashCode();
		}
		if (m_Keys.ContainsKey(hashCode))
		{
			return m_Keys[hashCode];
		}
		return "???" + k;
	}

	public void Load2(string json, bool encoded)
	{
		try
		{
			if (encoded)
			{
				json = StringConverter.ConvertFromURL(json);
			}
			// Any exception here, such as malformed JSON or a missing Languages array, is
			// swallowed. Entries stored before the failure stay.
			LanguageData2 languageData = JsonUtility.FromJson<LanguageData2>(json);
			LanguageDataEntity2[] languages = languageData.Languages;
			foreach (LanguageDataEntity2 languageDataEntity2 in languages)
			{
				string key = languageDataEntity2.Key;
				// Rows with a null or empty Key are skipped entirely.
				if (key != null && key != string.Empty)
				{
					LoadEntity2("English", key, languageDataEntity2.English);
					LoadEntity2("Arabic", key, languageDataEntity2.Arabic);
					LoadEntity2("French", key, languageDataEntity2.French);
					LoadEntity2("German", key, languageDataEntity2.German);
					LoadEntity2("Italian", key, languageDataEntity2.Italian);
					LoadEntity2("Portuguese", key, languageDataEntity2.Portuguese);
					LoadEntity2("Russian", key, languageDataEntity2.Russian);
					LoadEntity2("Spanish", key, languageDataEntity2.Spanish);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	protected void LoadEntity2(string language, string k, string e)
	{
		// Empty translations are not stored, so lookups for that language fall back to English.
		if (e != null && e != string.Empty)
		{
			string text = language + "_" + k;
			m_Keys[text.GetHashCode()] = e;
		}
	}

	public void Load1(string json)
	{
		try
		{
			// The outer keys are ignored, the second level is a language name and the third maps
			// each key to its text. For example, {"x":{"German":{"Play":"Spielen"}}} stores
			// "Spielen" under "German_Play". A value of the wrong type aborts the rest silently.
			Dictionary<string, object> dictionary = (Dictionary<string, object>)Json.Deserialize(json);
			foreach (string key in dictionary.Keys)
			{
				Dictionary<string, object> dictionary2 = (Dictionary<string, object>)dictionary[key];
				foreach (string key2 in dictionary2.Keys)
				{
					Dictionary<string, object> dictionary3 = (Dictionary<string, object>)dictionary2[key2];
					foreach (string key3 in dictionary3.Keys)
					{
						string text = key2 + "_" + key3;
						m_Keys[text.GetHashCode()] = (string)dictionary3[key3];
					}
				}
			}
		}
		catch (Exception)
		{
		}
	}
}
