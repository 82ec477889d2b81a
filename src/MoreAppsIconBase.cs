/*
 * Loads the data behind the more-apps icon. It waits for remote config, then compares the remote
 * MoreAppsIconVersion with the version stored in PlayerPrefs. On a mismatch it downloads JSON
 * whose base64 IconBinary is decoded straight into Icon.png in a version-named folder. Otherwise,
 * or after a successful download, the cached JSON is parsed and the subclass Setup builds the
 * button. Its cache keys and folder are separate from MoreAppsBase.
 */
using Firebase.RemoteConfig;
using System;
using UnityEngine;
using UnityEngine.Events;

public class MoreAppsIconBase : UniversalServerAdverts<MoreAppsInfo>
{
	private MoreAppsInfo m_MoreAppsInfo;

	public AppInfo m_Info;

	public string m_DataUrl = "https://moreapps.example/MoreApps";

	public MoreAppsIconBase()
		: base("MoreAppsIconInfo")
	{
	}

	public override void Start()
	{
		// Init is handed to RunAfterFetch, so the remote version is read in that callback rather
		// than directly in Start.
		InitRemoteConfigBase.Instance.RunAfterFetch(Init);
	}

	protected string GetCachedVersion()
	{
		return PlayerPrefs.GetString("MoreAppsIconInfoVersion", "0");
	}

	protected void SetCachedVersion(string version)
	{
		PlayerPrefs.SetString("MoreAppsIconInfoVersion", version);
		PlayerPrefs.Save();
	}

	protected override string GetPersistentPath()
	{
		// For example, remote version "7" gives persistentDataPath/MoreAppsIconInfo/7/.
		return Application.persistentDataPath + "/MoreAppsIconInfo/" + FirebaseRemoteConfig.GetValue("MoreAppsIconVersion").StringValue + "/";
	}

	protected virtual void Init(bool newRemoteConfigValues)
	{
		string stringValue = FirebaseRemoteConfig.GetValue("MoreAppsIconVersion").StringValue;
		// A remote "0" or a matching cached version reads from disk without downloading.
		if (GetCachedVersion() == stringValue || stringValue == "0")
		{
			LoadFromPersistentIfPossible();
		}
		else
		{
			DownloadMainJson(stringValue);
		}
	}

	protected override void RequestPngs(MoreAppsInfo objects)
	{
		if (objects.IconBinary != null && objects.IconBinary != string.Empty)
		{
			// The icon is embedded in the JSON, so the PNG request list is left empty.
			m_PngRequests = new System.Collections.Generic.List<PngRequest>();
			byte[] buffer = Convert.FromBase64String(objects.IconBinary);
			SaveFile(GetPersistentPath(), buffer, "Icon.png");
		}
		else
		{
			// With no icon data the download is stopped and no file is written.
			Stop();
		}
	}

	protected override void DownloadMainJson(string version)
	{
		m_JsonRequest = new JsonRequest<MoreAppsInfo>(m_DataUrl, JsonUtility.ToJson(m_Info), version);
		Request(m_JsonRequest);
	}

	protected void LoadFromPersistentIfPossible()
	{
		try
		{
			if (PlayerPrefs.HasKey(m_PrefsKey))
			{
				string json = PlayerPrefs.GetString(m_PrefsKey);
				m_MoreAppsInfo = JsonUtility.FromJson<MoreAppsInfo>(json);
				Setup();
			}
		}
		catch (Exception)
		{
		}
	}

	protected override void DownloadedSuccessfull()
	{
		SetCachedVersion(FirebaseRemoteConfig.GetValue("MoreAppsIconVersion").StringValue);
		LoadFromPersistentIfPossible();
	}

	public virtual void OpenStore()
	{
	}

	public virtual void ShowButton(bool value)
	{
	}

	protected virtual void Setup()
	{
	}
}
