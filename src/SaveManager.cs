using UnityEngine;

/// <summary>
/// Knows whether the world changed since it was last saved or loaded: objects mark it dirty,
/// the game play state saves only then.
/// </summary>
public class SaveManager : AdvancedMonoBehaviour
{
  public static SaveManager Instance;

  protected bool m_Dirty = false;

  protected void Awake()
  {
    InstanceStart(ref Instance);
  }

  protected void OnDestroy()
  {
    InstanceStop(ref Instance);
  }

  public void SetDirty()
  {
    m_Dirty = true;
  }

  public void ClearDirty()
  {
    m_Dirty = false;
  }

  public bool IsDirty()
  {
    return m_Dirty;
  }
}
