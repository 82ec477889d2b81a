/*
 * Holds lists of named sound entries in an asset and looks up a clip by its name across all of
 * them. The clip comes either from a direct clip reference or from the AudioSource of a prefab
 * under Resources/Audio. SoundType wraps such a name and maps null or empty to P_Null.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[CreateAssetMenu(fileName = "Sound Manager Data", menuName = "Core/Sound Manager Data", order = 1)]
public class DataSoundManager : ScriptableObject
{
  public List<CustomSound2> m_Pick = new List<CustomSound2>();
  public List<CustomSound2> m_Drop = new List<CustomSound2>();
  public List<CustomSound2> m_Castle = new List<CustomSound2>();
  public List<CustomSound2> m_CastleF1 = new List<CustomSound2>();
  public List<CustomSound2> m_CastleF2 = new List<CustomSound2>();
  public List<CustomSound2> m_CastleF3 = new List<CustomSound2>();
  public List<CustomSound2> m_Mountain = new List<CustomSound2>();
  public List<CustomSound2> m_MountainF1 = new List<CustomSound2>();
  public List<CustomSound2> m_MountainF2 = new List<CustomSound2>();
  public List<CustomSound2> m_MountainF3 = new List<CustomSound2>();
  public List<DataCharacterBase> m_CharacterSounds = new List<DataCharacterBase>();

  /// <summary>
  /// Scans this object's public fields by reflection. The first generic List field holding an entry
  /// whose m_SoundEnum equals type ends the search, so a later list with the same name is never
  /// reached. The result is that entry's clip, the prefab's clip, or null.
  /// </summary>
  public AudioClip GetCustomSound(string type)
  {
    FieldInfo[] fi = GetType().GetFields();
    for (int i = 0; i < fi.Length; i++)
    {
      try
      {
        // Any exception while reading a field, such as the failed cast of the DataCharacterBase
        // list to a CustomSound2 list, is swallowed and the scan moves to the next field.
        if (fi[i].FieldType.IsGenericType && fi[i].FieldType.GetGenericTypeDefinition() == typeof(List<>))
        {
          CustomSound2 sound = ((List<CustomSound2>)fi[i].GetValue(this)).FirstOrDefault(x => x.m_SoundEnum == type);
          if (sound != null)
          {
            if (sound.m_AudioClip != null)
            {
              return sound.m_AudioClip;
            }
            else
            {
              if (sound.m_FileName != string.Empty)
              {
                GameObject pref = (GameObject)Resources.Load("Audio/" + sound.m_FileName);
                if (pref != null)
                {
                  AudioSource a = pref.GetComponent<AudioSource>();
                  if (a != null)
                  {
                    return a.clip;
                  }
                }
              }
            }
            return null;
          }
        }
      }
      catch (Exception)
      {
      }
    }
    return null;
  }

  public void Export(GameObject source)
  {
  }

  public void Restore()
  {
  }

  public void SyncSources()
  {
  }
}

[Serializable]
public class CustomSound2
{
  public string m_SoundEnum;
  public AudioClip m_AudioClip;
  public string m_FileName;
  public string m_FileId;
}

[Serializable]
public struct SoundType
{
  [HideLabel]
  public string m_SoundEnum;

  public SoundType(string s)
  {
    if (string.IsNullOrEmpty(s))
    {
      m_SoundEnum = "P_Null";
    }
    else
    {
      m_SoundEnum = s;
    }
  }
}
