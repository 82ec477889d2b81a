// Stand-in for Unity's ScriptableObject (UnityEngine): a data asset not attached to a GameObject; made by
// CreateInstance or loaded from src/Resources (see Resources).
using System;

namespace UnityEngine
{
  public class ScriptableObject : Object
  {
    public static T CreateInstance<T>() where T : ScriptableObject
    {
      return (T)CreateInstance(typeof(T));
    }

    public static ScriptableObject CreateInstance(Type type)
    {
      ScriptableObject so = (ScriptableObject)CreateBlank(type);
      FillSerializedDefaults(so, 0);
      so.name = "";
      EngineLoop.s_ScriptableObjects.Add(so);
      return so;
    }
  }
}
