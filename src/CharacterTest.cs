/*
 * Runs the character checks on every CharacterBase from GetAllComponents, warning about missing
 * parameters, null emotion sound entries, clips or names, a missing dragger and a skeleton without
 * a top.
 */
using System.Collections.Generic;
using UnityEngine;


public class CharacterTest : ObjectTestBase
{
  public override void Do()
  {
    List<CharacterBase> lst = GetAllComponents<CharacterBase>();
    foreach (CharacterBase c in lst)
    {
      Test(c);
    }
  }

  /// <summary>
  /// Static so a single character can be checked on its own; the dragger and skeleton checks run
  /// even when parameters are null.
  /// </summary>
  public static void Test(CharacterBase cb)
  {
    DataCharacterBase d = cb.Parameters();
    if (d == null)
    {
      Debug.LogWarning("Character base test : parameters == null");
    }
    else
    {
      if (d.m_EmotionSound != null)
      {
        foreach (var t in d.m_EmotionSound)
        {
          if (t == null)
          {
            Debug.LogWarning("Character base test emotion sound == null " + cb.name);
          }
          else
          {
            foreach (AudioClip v in t.m_Sounds)
            {
              if (v == null)
              {
                Debug.LogWarning("Character base test emotion sound entity == null " + cb.name);
              }
            }
          }
        }
      }
      if (d.m_EmotionSoundNames != null)
      {
        foreach (var t in d.m_EmotionSoundNames)
        {
          if (t == null)
          {
            Debug.LogWarning("Character base test  emotion sound names == null " + cb.name);
          }
        }
      }
    }
  
    // Characters derived from CharacterNoGuiBase do not need an ObjectDragger.
    if (!(cb is CharacterNoGuiBase))
    {
      if (cb.GetComponent<ObjectDragger>() == null)
      {
        Debug.LogWarning("Character dragger == null " + cb.name);
      }
    }

    // Only a CharacterScelet that exists is checked; a character without one raises no warning
    // here.
    CharacterScelet scelet = cb.GetComponent<CharacterScelet>();

    if (scelet != null)
    {
      if (scelet.m_Top == null)
      {
        Debug.LogWarning(cb.name + " has no top in scelet");
      }
    }
  }

}
