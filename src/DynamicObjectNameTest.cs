/*
 * Compares each DynamicObject's id with its normalised form. When fix is set, it applies the new
 * id through SetId in play mode, or as the GameObject name in the editor.
 */
using UnityEngine;

public class DynamicObjectNameTest : ObjectTestBase
{
  public override void Do(bool fix)
  {
    int count = 0;
    DynamicObject[] dos = Object.FindObjectsOfType<DynamicObject>();
    for (int i = 0; i < dos.Length; i++)
    {
      string name = dos[i].GetId();
      string fixName = FixName(name);
      // Names already containing % skip GenerateId.
      if (!fixName.Contains("%"))
      {
        fixName = RegistratorNamesAndIds.GenerateId(fixName);
      }
      if (fixName != name)
      {
        Debug.Log("Name fix " + name + " to " + fixName);
        if (fix)
        {
          if (Application.isPlaying)
          {
            dos[i].SetId(fixName);
          }
          else
          {
            dos[i].name = fixName;
          }
        }
      }

      count++;
    }

    Debug.Log("         ... Dynamic objects name test. " + count + " transforms in scene tested");
  }
}
