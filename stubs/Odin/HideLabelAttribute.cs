// Stand-in for Odin Inspector's HideLabel attribute (Sirenix.OdinInspector): editor layout only, no effect at run time.
using System;

namespace Sirenix.OdinInspector
{
  [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
  public class HideLabelAttribute : Attribute
  {
  }
}
