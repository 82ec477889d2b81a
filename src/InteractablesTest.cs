/*
 * Warns for each InteractableObject whose path from GetPathToParentObjectIncludingThis does not
 * begin with an opening parenthesis, reporting it as having no object base.
 */
using UnityEngine;

public class InteractablesTest : ObjectTestBase
{
  public override void Do()
  {
    InteractableObject[] os = Object.FindObjectsOfType<InteractableObject>();
    foreach (InteractableObject o in os)
    {
      string st = o.GetPathToParentObjectIncludingThis(true);
      if (!st.StartsWith("("))
      {
        Debug.LogWarning("Interactable object on " + st + "   " + o.name + " has no object base");
      }
    }
  }
}
