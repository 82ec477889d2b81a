// Stand-in for Unity's inspector and component attributes (UnityEngine): markers only, kept for the code that declares them.
using System;

namespace UnityEngine
{
  [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
  public sealed class SerializeField : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
  public sealed class HideInInspector : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
  public sealed class RangeAttribute : Attribute
  {
    public readonly float min;
    public readonly float max;

    public RangeAttribute(float min, float max)
    {
      this.min = min;
      this.max = max;
    }
  }

  // the required type is read by GameObject.AddComponent
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public sealed class RequireComponent : Attribute
  {
    public Type m_Type0;

    public RequireComponent(Type requiredComponent)
    {
      m_Type0 = requiredComponent;
    }
  }

  [AttributeUsage(AttributeTargets.Class)]
  public sealed class ExecuteInEditMode : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Class)]
  public sealed class AddComponentMenu : Attribute
  {
    /// <summary>
    /// The name is dropped in this stub; Unity keeps it as componentMenu, and the order as
    /// componentOrder.
    /// </summary>
    public AddComponentMenu(string menuName)
    {
    }

    public AddComponentMenu(string menuName, int order)
    {
    }
  }

  [AttributeUsage(AttributeTargets.Class, Inherited = false)]
  public sealed class CreateAssetMenuAttribute : Attribute
  {
    public string menuName { get; set; }
    public string fileName { get; set; }
    public int order { get; set; }
  }
}

namespace UnityEngine.Serialization
{
  [AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
  public class FormerlySerializedAsAttribute : Attribute
  {
    /// <summary>
    /// The old name is dropped here; Unity keeps it in oldName.
    /// </summary>
    public FormerlySerializedAsAttribute(string oldName)
    {
    }
  }
}
