// Stand-in for Unity's Object (UnityEngine): base of every engine object: name, "destroyed equals null",
// Instantiate (clones a GameObject tree, references inside the clone pointed at the clone), Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
  public class Object
  {
    private static int s_NextInstanceId;

    private string m_Name;
    private int m_InstanceId = ++s_NextInstanceId;
    internal bool m_Destroyed;

    public string name
    {
      get { return GetNameInternal(); }
      set { SetNameInternal(value); }
    }

    internal virtual string GetNameInternal()
    {
      return m_Name;
    }

    internal virtual void SetNameInternal(string value)
    {
      m_Name = value;
    }

    public int GetInstanceID()
    {
      return m_InstanceId;
    }

    public override string ToString()
    {
      return (object)this == null ? "null" : name + " (" + GetType().FullName + ")";
    }

    public override bool Equals(object other)
    {
      if (other != null && !(other is Object))
      {
        return false;
      }
      return this == (Object)other;
    }

    public override int GetHashCode()
    {
      return m_InstanceId;
    }

    private static bool IsNullOrDestroyed(Object o)
    {
      return (object)o == null || o.m_Destroyed;
    }

    public static bool operator ==(Object a, Object b)
    {
      bool aNull = IsNullOrDestroyed(a);
      bool bNull = IsNullOrDestroyed(b);
      if (aNull || bNull)
      {
        return aNull && bNull;
      }
      return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b)
    {
      return !(a == b);
    }

    public static implicit operator bool(Object o)
    {
      return !IsNullOrDestroyed(o);
    }

    // ---- Destroy ----

    public static void Destroy(Object obj)
    {
      Destroy(obj, 0f);
    }

    public static void Destroy(Object obj, float t)
    {
      if (IsNullOrDestroyed(obj))
      {
        return;
      }
      EngineLoop.QueueDestroy(obj, t);
    }

    public static void DestroyImmediate(Object obj)
    {
      DestroyImmediate(obj, false);
    }

    /// <summary>
    /// allowDestroyingAssets is ignored, so any object can be destroyed here, while Unity refuses
    /// to destroy an asset unless the flag is true.
    /// </summary>
    public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
    {
      if (IsNullOrDestroyed(obj))
      {
        return;
      }
      EngineLoop.DestroyNow(obj);
    }

    public static void DontDestroyOnLoad(Object target)
    {
      GameObject go = target as GameObject;
      if (go == null && target is Component)
      {
        go = ((Component)target).gameObject;
      }
      if (go != null)
      {
        // A child object here marks its root to be kept, while Unity accepts only root objects (or
        // their components) and logs a warning for a child.
        go.transform.root.gameObject.m_DontDestroyOnLoad = true;
      }
    }

    // ---- Find ----

    public static T FindObjectOfType<T>() where T : Object
    {
      return (T)FindObjectOfType(typeof(T));
    }

    public static Object FindObjectOfType(Type type)
    {
      Object[] all = FindObjectsOfType(type);
      return all.Length > 0 ? all[0] : null;
    }

    public static T[] FindObjectsOfType<T>() where T : Object
    {
      Object[] all = FindObjectsOfType(typeof(T));
      T[] result = new T[all.Length];
      Array.Copy(all, result, all.Length);
      return result;
    }

    public static Object[] FindObjectsOfType(Type type)
    {
      List<Object> result = new List<Object>();
      foreach (GameObject go in EngineLoop.s_GameObjects.ToArray())
      {
        if (go.m_Destroyed || !go.activeInHierarchy)
        {
          continue;
        }
        if (type.IsInstanceOfType(go))
        {
          result.Add(go);
          continue;
        }
        foreach (Component c in go.m_Components)
        {
          if (type.IsInstanceOfType(c) && !c.m_Destroyed)
          {
            result.Add(c);
          }
        }
      }
      foreach (ScriptableObject so in EngineLoop.s_ScriptableObjects)
      {
        if (type.IsInstanceOfType(so) && !so.m_Destroyed)
        {
          result.Add(so);
        }
      }
      return result.ToArray();
    }

    // ---- Instantiate ----

    public static Object Instantiate(Object original)
    {
      return InstantiateInternal(original, null, false, false, Vector3.zero, Quaternion.identity);
    }

    public static Object Instantiate(Object original, Transform parent)
    {
      return InstantiateInternal(original, parent, false, false, Vector3.zero, Quaternion.identity);
    }

    public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
    {
      return InstantiateInternal(original, parent, instantiateInWorldSpace, false, Vector3.zero, Quaternion.identity);
    }

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
      return InstantiateInternal(original, null, false, true, position, rotation);
    }

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
    {
      return InstantiateInternal(original, parent, false, true, position, rotation);
    }

    public static T Instantiate<T>(T original) where T : Object
    {
      return (T)Instantiate((Object)original);
    }

    public static T Instantiate<T>(T original, Transform parent) where T : Object
    {
      return (T)Instantiate((Object)original, parent);
    }

    public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
    {
      return (T)Instantiate((Object)original, parent, worldPositionStays);
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
      return (T)Instantiate((Object)original, position, rotation);
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
    {
      return (T)Instantiate((Object)original, position, rotation, parent);
    }

    private static Object InstantiateInternal(Object original, Transform parent, bool worldSpace, bool hasPose, Vector3 position, Quaternion rotation)
    {
      if (IsNullOrDestroyed(original))
      {
        throw new ArgumentException("The Object you want to instantiate is null.");
      }
      GameObject sourceGo = original as GameObject;
      if (sourceGo == null && original is Component)
      {
        sourceGo = ((Component)original).gameObject;
      }
      if (sourceGo == null)
      {
        Dictionary<object, Object> single = new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
        Object copy = CreateBlank(original.GetType());
        single[original] = copy;
        CopyFields(original, copy, single);
        copy.m_Name = original.name + "(Clone)";
        if (copy is ScriptableObject)
        {
          EngineLoop.s_ScriptableObjects.Add((ScriptableObject)copy);
        }
        return copy;
      }

      Dictionary<object, Object> map = new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
      GameObject clone = CloneTree(sourceGo, map);
      clone.name = sourceGo.name + "(Clone)";
      foreach (KeyValuePair<object, Object> pair in map)
      {
        if (pair.Value is Component && !(pair.Value is Transform))
        {
          CopyFields((Object)pair.Key, pair.Value, map);
        }
      }

      Transform source = sourceGo.transform;
      Transform t = clone.transform;
      if (hasPose)
      {
        t.SetParentInternal(parent);
        t.position = position;
        t.rotation = rotation;
      }
      else if (parent != null)
      {
        if (worldSpace)
        {
          Vector3 worldScale = source.lossyScale;
          t.SetParentInternal(parent);
          t.position = source.position;
          t.rotation = source.rotation;
          t.SetWorldScale(worldScale);
        }
        else
        {
          t.SetParentInternal(parent);
        }
      }
      else
      {
        t.localPosition = source.position;
        t.localRotation = source.rotation;
      }

      EngineLoop.RegisterTree(clone);
      EngineLoop.RefreshActive(clone);
      if (original is Component)
      {
        return map[original];
      }
      return clone;
    }

    private static GameObject CloneTree(GameObject source, Dictionary<object, Object> map)
    {
      GameObject go = new GameObject(source.name, false, source.transform is RectTransform);
      map[source] = go;
      map[source.transform] = go.transform;
      go.tag = source.tag;
      go.layer = source.layer;
      go.m_ActiveSelf = source.m_ActiveSelf;
      go.transform.CopyLocalFrom(source.transform);
      foreach (Component c in source.m_Components)
      {
        if (c is Transform || c.m_Destroyed)
        {
          continue;
        }
        Component copy = go.CreateComponentInstance(c.GetType());
        map[c] = copy;
      }
      foreach (Transform child in source.transform.m_Children)
      {
        GameObject childCopy = CloneTree(child.gameObject, map);
        childCopy.transform.SetParentInternal(go.transform);
      }
      return go;
    }

    internal static Object CreateBlank(Type type)
    {
      ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
      if (ctor != null)
      {
        return (Object)ctor.Invoke(null);
      }
      Object o = (Object)RuntimeHelpers.GetUninitializedObject(type);
      o.m_InstanceId = ++s_NextInstanceId;
      return o;
    }

    // ---- field copying (what Unity's serializer would carry to the clone) ----

    private static readonly Assembly s_StubAssembly = typeof(Object).Assembly;

    internal static void CopyFields(Object source, Object target, Dictionary<object, Object> map)
    {
      for (Type type = source.GetType(); type != null && type != typeof(Object); type = type.BaseType)
      {
        if (type == typeof(Component) || type == typeof(MonoBehaviour))
        {
          continue;
        }
        bool engineType = type.Assembly == s_StubAssembly;
        foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
          if (!engineType && !IsSerializedField(field))
          {
            continue;
          }
          object value = field.GetValue(source);
          object copy;
          if (CopyValue(value, field.FieldType, map, engineType, 0, out copy))
          {
            field.SetValue(target, copy);
          }
        }
      }
    }

    // As Unity's serializer leaves a new component: a serialized field that its class leaves null holds an
    // empty string, an empty array or list, or a new instance of its [Serializable] class.
    internal static void FillSerializedDefaults(object target, int depth)
    {
      for (Type t = target.GetType(); t != null && t.Assembly != typeof(Object).Assembly && depth < 7; t = t.BaseType)
      {
        foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
          Type type = field.FieldType;
          if (!IsSerializedField(field) || field.GetValue(target) != null || typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type))
          {
            continue;
          }
          if (type == typeof(string))
          {
            field.SetValue(target, string.Empty);
          }
          else if (type.IsArray && type.GetArrayRank() == 1)
          {
            field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
          }
          else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
          {
            field.SetValue(target, Activator.CreateInstance(type));
          }
          else if (type.IsClass && !type.IsAbstract && !type.IsGenericType && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
          {
            object value = Activator.CreateInstance(type);
            FillSerializedDefaults(value, depth + 1);
            field.SetValue(target, value);
          }
        }
      }
    }

    internal static bool IsSerializedField(FieldInfo field)
    {
      if (field.IsStatic || field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false))
      {
        return false;
      }
      // This skips every compiler-generated field, including an auto-property backing field marked
      // with [field: SerializeField], which Unity does serialize and copy.
      if (field.IsDefined(typeof(CompilerGeneratedAttribute), false))
      {
        return false;
      }
      return field.IsPublic || field.IsDefined(typeof(SerializeField), true);
    }

    private static bool CopyValue(object value, Type fieldType, Dictionary<object, Object> map, bool engineType, int depth, out object copy)
    {
      copy = value;
      if (value == null)
      {
        return true;
      }
      Type type = value.GetType();
      if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType)
      {
        return true;
      }
      if (value is Object)
      {
        Object mapped;
        if (map.TryGetValue(value, out mapped))
        {
          copy = mapped;
        }
        return true;
      }
      if (depth > 10)
      {
        return false;
      }
      if (value is Delegate)
      {
        return engineType;
      }
      if (type.IsArray)
      {
        Array source = (Array)value;
        Type elementType = type.GetElementType();
        Array target = Array.CreateInstance(elementType, source.Length);
        for (int i = 0; i < source.Length; i++)
        {
          object element;
          if (CopyValue(source.GetValue(i), elementType, map, engineType, depth + 1, out element))
          {
            target.SetValue(element, i);
          }
        }
        copy = target;
        return true;
      }
      if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
      {
        IList source = (IList)value;
        IList target = (IList)Activator.CreateInstance(type);
        Type elementType = type.GetGenericArguments()[0];
        foreach (object item in source)
        {
          object element;
          CopyValue(item, elementType, map, engineType, depth + 1, out element);
          target.Add(element);
        }
        copy = target;
        return true;
      }
      if (value is IDictionary && engineType)
      {
        IDictionary source = (IDictionary)value;
        IDictionary target = (IDictionary)Activator.CreateInstance(type);
        foreach (DictionaryEntry entry in source)
        {
          target[entry.Key] = entry.Value;
        }
        copy = target;
        return true;
      }
      if ((type.IsDefined(typeof(SerializableAttribute), false) || engineType && type.Assembly == s_StubAssembly) && !(value is IDictionary))
      {
        object target;
        try
        {
          target = Activator.CreateInstance(type, true);
        }
        catch (MissingMethodException)
        {
          target = RuntimeHelpers.GetUninitializedObject(type);
        }
        for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
        {
          bool engineField = engineType || t.Assembly == s_StubAssembly;
          foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
          {
            if (!engineField && !IsSerializedField(field))
            {
              continue;
            }
            object fieldCopy;
            if (CopyValue(field.GetValue(value), field.FieldType, map, engineField, depth + 1, out fieldCopy))
            {
              field.SetValue(target, fieldCopy);
            }
          }
        }
        copy = target;
        return true;
      }
      return engineType;
    }
  }
}
