using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Frame rate of the game: full while anything that moves (the intro, a dragged object, the
/// character panel) is registered under its key, lower when nothing is.
/// </summary>
public class FrameManager : AdvancedMonoBehaviour
{
  public static FrameManager Instance;

  [SerializeField]
  protected int m_ActiveFrameRate = 60;
  [SerializeField]
  protected int m_IdleFrameRate = 30;

  protected HashSet<string> m_Keys = new HashSet<string>();

  protected void Awake()
  {
    InstanceStart(ref Instance);
    Refresh();
  }

  protected void OnDestroy()
  {
    InstanceStop(ref Instance);
  }

  public void Register(string key)
  {
    m_Keys.Add(key);
    Refresh();
  }

  public void Unregister(string key)
  {
    m_Keys.Remove(key);
    Refresh();
  }

  public void Clear()
  {
    m_Keys.Clear();
    Refresh();
  }

  protected void Refresh()
  {
    Application.targetFrameRate = m_Keys.Count > 0 ? m_ActiveFrameRate : m_IdleFrameRate;
  }
}
