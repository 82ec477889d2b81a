// Stand-in for Odin Inspector's FoldoutGroup attribute (Sirenix.OdinInspector): editor layout only, no effect at run time.
using System;

namespace Sirenix.OdinInspector
{
  [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
  public class FoldoutGroupAttribute : Attribute
  {
    public string GroupName;

    public FoldoutGroupAttribute(string groupName)
    {
      GroupName = groupName;
    }
  }
}
