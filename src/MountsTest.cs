/*
 * Warns for every Mount from GetAllComponents whose Parameters returns null.
 */
using UnityEngine;

public class MountsTest : ObjectTestBase
{
  public override void Do()
  {
    System.Collections.Generic.List<Mount> ms = GetAllComponents<Mount>();
    foreach (Mount m in ms)
    {
      if (m.Parameters() == null)
      {
        Debug.LogWarning("Mount dont have parameters name = " + m.name);
      }
    }
  }
}
