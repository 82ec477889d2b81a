/*
 * Detects first launch and version changes by comparing the version stored under
 * ApplicationVersion in PlayerPrefs with Application.version. It resets saves on a change and
 * exposes both results as flags.
 */
using UnityEngine;

public class StartManager : AdvancedMonoBehaviour
{
  public static StartManager Instance;

  protected bool m_FirstTime = false;
  protected bool m_NewVersion = false;


  #region monobehaviour

  protected void Awake()
  {
    InstanceStart(ref Instance);
  }

  protected void OnDestroy()
  {
    InstanceStop(ref Instance);
  }

  #endregion monobehaviour

  public override void Start()
  {
    string version = PlayerPrefs.GetString("ApplicationVersion", string.Empty);
    string currentVersion = Application.version;

    if (version == string.Empty)
    {
      FirstTimeStarted();
    }
    else if (version != currentVersion)
    {
      NewVersionStarted();
    }

    // Written after the comparison so the next launch compares against this one; a launch with the
    // same version sets neither flag.
    PlayerPrefs.SetString("ApplicationVersion", currentVersion);
    PlayerPrefs.Save();
  }

  protected void FirstTimeStarted()
  {
    m_FirstTime = true;
    Debug.Log("first time started");
  }

  protected void NewVersionStarted()
  {
    m_NewVersion = true;
    Debug.Log("new version started");
    new SaveLoadRoutineBase().ResetSavesByVersion(App.Instance.SaveFileVersion);
  }

  public bool IsFirstTime()
  {
    return m_FirstTime;
  }

  public bool IsNewVersion()
  {
    return m_NewVersion;
  }
}
