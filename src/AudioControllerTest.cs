/*
 * Reports every AudioController found among loaded scene objects; any presence at all is logged as
 * a warning.
 */
using UnityEngine;

public class AudioControllerTest : ObjectTestBase
{
  public override void Do()
  {
    AudioController[] acs = Object.FindObjectsOfType<AudioController>();
    for (int i = 0; i < acs.Length; i++)
    {
      Debug.LogWarning("Audio controller found " + acs[i].name);
    }
  }
}
