/*
 * Warns about every enabled IK2D component, labelled with its nearest DynamicObject's name when it
 * has one, and disables it when fix is set.
 */
using UnityEngine;

public class Ik2Test : ObjectTestBase
{
  public override void Do(bool fix)
  {
    System.Collections.Generic.List<IK2D> a = GetAllComponents<IK2D>();

    int count = 0;
    foreach (IK2D b in a)
    {
      string name = b.name;
      DynamicObject d = b.GetComponentInParent<DynamicObject>();
      if (d != null)
      {
        name = d.name;
      }

      if (b.enabled)
      {
        Debug.LogWarning("Ik2d found name = " + name);
        if (fix)
        {
          b.enabled = false;
        }
      }

      // Disabled components are counted too.
      count++;
    }

    Debug.Log("         ... Ik2D test. " + count + " ik2d tested");
  }
}
