// Stand-in for Odin Inspector's HorizontalGroup attribute (Sirenix.OdinInspector): editor layout only, no effect at run time.
using System;

namespace Sirenix.OdinInspector
{
  [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
  public class HorizontalGroupAttribute : Attribute
  {
    public string GroupId;

    public HorizontalGroupAttribute()
    {
    }

    public HorizontalGroupAttribute(string group)
    {
      GroupId = group;
    }
  }
}
