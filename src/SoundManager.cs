/*
 * Scene singleton that turns sound names or clips into AudioElement objects built on the
 * m_AudioShot prefab, resolves names to clips through its DataSoundManager asset, and stops or
 * destroys audio under a transform. Name overloads pass a null clip, clip overloads pass an empty
 * name, and SoundType overloads forward the wrapped name.
 */
using UnityEngine;

public class SoundManager : AdvancedMonoBehaviour
{
  public static SoundManager Instance;
  [SerializeField]
  protected DataSoundManager m_Parameters = null;
  [SerializeField]
  protected GameObject m_AudioShot = null;

  public void Awake()
  {
    InstanceStart(ref Instance);
  }

  protected void OnDestroy()
  {
    InstanceStop(ref Instance);
  }

  public AudioClip GetClip(string type)
  {
    return m_Parameters.GetCustomSound(type);
  }

  public AudioElement CreateAudioLoop(SoundType type, Transform trans, bool mixerMusic = false, params AudioParameter[] prm)
  {
    return CreateAudioLoop(type.m_SoundEnum, trans, mixerMusic, prm);
  }

  /// <summary>
  /// P_Null yields no element, so callers must handle null. Unlike the other creating overloads,
  /// this one returns the element without calling Create on it.
  /// </summary>
  public AudioElement CreateAudioLoop(string type, Transform trans, bool mixerMusic = false, params AudioParameter[] prm)
  {
    if (type == "P_Null")
    {
      return null;
    }
    AudioElement res = new AudioElement();
    res.SetParameters(m_AudioShot, trans, type, null, 0, true, mixerMusic, prm);
    return res;
  }

  public AudioElement CreateAudioLoop(AudioClip clip, Transform trans, bool mixerMusic = false, params AudioParameter[] prm)
  {
    AudioElement res = new AudioElement();
    res.SetParameters(m_AudioShot, trans, string.Empty, clip, 0, true, mixerMusic, prm);
    res.Create();
    return res;
  }

  /// <summary>
  /// A SoundType built from a null or empty string carries P_Null, so this returns null.
  /// </summary>
  public AudioElement CreateAudio(SoundType type, float delay = 0, bool loop = false, Transform parent = null, bool useSpatialPosition = false, params AudioParameter[] prm)
  {
    return CreateAudio(type.m_SoundEnum, delay, loop, parent, useSpatialPosition, prm);
  }

  public AudioElement CreateAudio(string type, float delay = 0, bool loop = false, Transform parent = null, bool useSpatialPosition = false, params AudioParameter[] prm)
  {
    if (type == "P_Null")
    {
      return null;
    }
    AudioElement res = new AudioElement();
    res.SetParameters(m_AudioShot, parent, type, null, delay, loop, useSpatialPosition, prm);
    res.Create();
    return res;
  }

  public AudioElement CreateAudio(AudioClip clip, float delay = 0, bool loop = false, Transform parent = null, bool useSpatialPosition = false, params AudioParameter[] prm)
  {
    AudioElement res = new AudioElement();
    res.SetParameters(m_AudioShot, parent, string.Empty, clip, delay, loop, useSpatialPosition, prm);
    res.Create();
    return res;
  }

  public void StopEveryNotLoopedAudio(Transform t)
  {
    // For each child transform, StaticRun receives a delegate that calls Stop on an
    // AudioController.
    foreach (Transform ch in t.GetChildTransforms())
    {
      StaticRun<AudioController>(ch, delegate (AudioController a)
      {
        a.Stop();
      });
    }
  }

  public void DestroyEveryNotLoopedAudio(Transform t)
  {
    foreach (Transform ch in t.GetChildTransforms())
    {
      // The delegate destroys the child's whole GameObject. Each foreach iteration captures its
      // own ch, so each delegate targets its own child.
      StaticRun<AudioController>(ch, delegate (AudioController a)
      {
        Destroy(ch.gameObject);
      });
    }
  }

  #region editor

  public DataSoundManager GetParameters()
  {
    return m_Parameters;
  }

  /// <summary>
  /// These editor methods log a line and forward to the data asset, with Export also passing it the
  /// m_AudioShot prefab.
  /// </summary>
  public void Export()
  {
    Debug.Log("Audio export ...");

    m_Parameters.Export(m_AudioShot);
  }

  public void Restore()
  {
    Debug.Log("Audio restore ...");
    m_Parameters.Restore();
  }

  public void SyncSources()
  {
    Debug.Log("Sinchronize sources ...");
    m_Parameters.SyncSources();
  }

  #endregion editor
}
