// Stand-in for Odin Inspector's Button attribute (Sirenix.OdinInspector): an inspector button in the editor, no effect at run time.
using System;

namespace Sirenix.OdinInspector
{
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
  public class ButtonAttribute : Attribute
  {
    public string Name;

    public ButtonAttribute(string name)
    {
      Name = name;
    }
  }
}
