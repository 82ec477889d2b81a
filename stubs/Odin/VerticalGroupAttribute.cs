// Stand-in for Odin Inspector's VerticalGroup attribute (Sirenix.OdinInspector): editor layout only, no effect at run time.
using System;

namespace Sirenix.OdinInspector
{
  [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
  public class VerticalGroupAttribute : Attribute
  {
    public string GroupId;

    public VerticalGroupAttribute(string groupId)
    {
      GroupId = groupId;
    }
  }
}
