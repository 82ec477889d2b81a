/*
 * Loads the promoted-apps description for MoreApps. It chooses between cached data and a fresh
 * download by comparing the remote config MoreAppsVersion with the version stored in PlayerPrefs.
 * A download posts m_Info as JSON to m_DataUrl; on success the version is stored, and the cached
 * JSON is parsed and handed to the subclass Setup. Images live in a folder named after the remote
 * version.
 */
using Firebase.RemoteConfig;
using System;
using UnityEngine;

public class MoreAppsBase : UniversalServerAdverts<MoreAppsInfo>
{
	public AppInfo m_Info;

	protected MoreAppsInfo m_MoreAppsInfo;

	public string m_DataUrl = "https://moreapps.example/MoreAppsV2";

	public MoreAppsBase()
		: base("MoreAppsInfo")
	{
	}

	protected string GetCachedVersion()
	{
		return PlayerPrefs.GetString("MoreAppsVersion", "0");
	}

	protected void SetCachedVersion(string version)
	{
		PlayerPrefs.SetString("MoreAppsVersion", version);
		PlayerPrefs.Save();
	}

	protected override string GetPersistentPath()
	{
		// For example, remote version "5" gives persistentDataPath/MoreApps/5/.
		return Application.persistentDataPath + "/MoreApps/" + FirebaseRemoteConfig.GetValue("MoreAppsVersion").StringValue + "/";
	}

	protected void StartLoading()
	{
		string stringValue = FirebaseRemoteConfig.GetValue("MoreAppsVersion").StringValue;
		// A remote "0" always uses the cache, and a matching version skips the download: cached
		// "3" with remote "3" loads from disk, while remote "4" downloads.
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
		if (objects.AppList != null)
		{
			// The PNG list is Main, MainIcon, then one entry per app under its Name.
			m_PngRequests = new System.Collections.Generic.List<PngRequest>();
			AddPngRequest(objects.MainBannerImageUrl, "Main");
			AddPngRequest(objects.MainBannerIconUrl, "MainIcon");
			ClickBanner[] appList = objects.AppList;
			foreach (ClickBanner clickBanner in appList)
			{
				AddPngRequest(clickBanner.IconUrl, clickBanner.Name);
			}
		}
		else
		{
			// Without an app list, no images are requested and the JSON request is dropped.
			m_JsonRequest = null;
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
			// Nothing happens if no JSON was ever stored; parse or Setup errors are swallowed.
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

	protected virtual void Setup()
	{
	}

	protected override void DownloadedSuccessfull()
	{
		// The version is stored before loading, so a later StartLoading with the same remote
		// version reads from disk even if this load fails.
		SetCachedVersion(FirebaseRemoteConfig.GetValue("MoreAppsVersion").StringValue);
		LoadFromPersistentIfPossible();
	}
}
