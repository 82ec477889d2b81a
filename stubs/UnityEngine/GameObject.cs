// Stand-in for Unity's GameObject (UnityEngine): holds a Transform and components, active state, tag, layer;
// AddComponent runs Awake/OnEnable at once when the object is live and active, as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
  public sealed class GameObject : Object
  {
    [ThreadStatic] internal static GameObject s_ConstructingFor;

    internal readonly List<Component> m_Components = new List<Component>();
    internal Transform m_Transform;
    internal bool m_ActiveSelf = true;
    internal bool m_ActiveInHierarchy;
    internal bool m_InWorld;
    internal bool m_DontDestroyOnLoad;
    internal string m_Scene = UnityEngine.SceneManagement.SceneManager.s_Active;

    public string tag = "Untagged";
    /// <summary>
    /// Any int is kept as the layer in this stub; Unity takes only layers 0 to 31 and logs an error
    /// for any other value.
    /// </summary>
    public int layer;

    public GameObject() : this("New Game Object")
    {
    }

    public GameObject(string name) : this(name, true, false)
    {
    }

    public GameObject(string name, params Type[] components) : this(name, true, Array.IndexOf(components, typeof(RectTransform)) >= 0)
    {
      foreach (Type type in components)
      {
        if (!typeof(Transform).IsAssignableFrom(type))
        {
          AddComponent(type);
        }
      }
    }

    // inWorld false: an asset (a loaded prefab) or a clone under construction: no messages are sent.
    internal GameObject(string name, bool inWorld, bool rectTransform)
    {
      this.name = name;
      m_Transform = (Transform)CreateComponentInstance(rectTransform ? typeof(RectTransform) : typeof(Transform));
      if (inWorld)
      {
        EngineLoop.RegisterTree(this);
        EngineLoop.RefreshActive(this);
      }
    }

    public GameObject gameObject
    {
      get { return this; }
    }

    public Transform transform
    {
      get { return m_Transform; }
    }

    public bool activeSelf
    {
      get { return m_ActiveSelf; }
    }

    public bool activeInHierarchy
    {
      get
      {
        if (!m_ActiveSelf)
        {
          return false;
        }
        Transform parent = m_Transform.m_Parent;
        return parent == null || parent.gameObject.activeInHierarchy;
      }
    }

    public void SetActive(bool value)
    {
      if (m_ActiveSelf == value)
      {
        return;
      }
      m_ActiveSelf = value;
      EngineLoop.RefreshActive(this);
    }

    public bool CompareTag(string tag)
    {
      return this.tag == tag;
    }

    // ---- components ----

    internal Component CreateComponentInstance(Type type)
    {
      GameObject previous = s_ConstructingFor;
      s_ConstructingFor = this;
      try
      {
        Component c = (Component)CreateBlank(type);
        FillSerializedDefaults(c, 0);
        c.m_GameObject = this;
        m_Components.Add(c);
        return c;
      }
      finally
      {
        s_ConstructingFor = previous;
      }
    }

    public T AddComponent<T>() where T : Component
    {
      return (T)AddComponent(typeof(T));
    }

    public Component AddComponent(Type componentType)
    {
      if (typeof(Transform).IsAssignableFrom(componentType))
      {
        if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
        {
          ReplaceTransformWithRect();
        }
        return m_Transform;
      }
      if (componentType.IsAbstract)
      {
        Debug.LogError("Cannot add component of abstract type " + componentType.Name + " to " + name);
        return null;
      }
      // No DisallowMultipleComponent check is made here, so a second component of such a type is
      // still added; Unity logs an error and returns null instead.
      foreach (object attribute in componentType.GetCustomAttributes(typeof(RequireComponent), true))
      {
        foreach (Type required in RequiredTypes(attribute))
        {
          if (GetComponent(required) == null)
          {
            AddComponent(required);
          }
        }
      }
      Component c = CreateComponentInstance(componentType);
      if (m_InWorld)
      {
        EngineLoop.ComponentAdded(c);
      }
      return c;
    }

    private static IEnumerable<Type> RequiredTypes(object attribute)
    {
      foreach (FieldInfo field in attribute.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
      {
        if (field.FieldType == typeof(Type) && field.GetValue(attribute) != null)
        {
          yield return (Type)field.GetValue(attribute);
        }
      }
    }

    private void ReplaceTransformWithRect()
    {
      Transform old = m_Transform;
      RectTransform rect = (RectTransform)CreateComponentInstance(typeof(RectTransform));
      m_Components.Remove(rect);
      m_Components[m_Components.IndexOf(old)] = rect;
      rect.m_LocalPosition = old.m_LocalPosition;
      rect.m_LocalRotation = old.m_LocalRotation;
      rect.m_LocalScale = old.m_LocalScale;
      rect.m_Parent = old.m_Parent;
      if (old.m_Parent != null)
      {
        List<Transform> siblings = old.m_Parent.m_Children;
        siblings[siblings.IndexOf(old)] = rect;
      }
      foreach (Transform child in old.m_Children)
      {
        child.m_Parent = rect;
        rect.m_Children.Add(child);
      }
      old.m_Children.Clear();
      old.m_Destroyed = true;
      m_Transform = rect;
    }

    public T GetComponent<T>()
    {
      foreach (Component c in m_Components)
      {
        if (c is T && !c.m_Destroyed)
        {
          return (T)(object)c;
        }
      }
      return default(T);
    }

    public Component GetComponent(Type type)
    {
      foreach (Component c in m_Components)
      {
        if (type.IsInstanceOfType(c) && !c.m_Destroyed)
        {
          return c;
        }
      }
      return null;
    }

    public T[] GetComponents<T>()
    {
      List<T> result = new List<T>();
      CollectComponents(result);
      return result.ToArray();
    }

    public void GetComponents<T>(List<T> results)
    {
      results.Clear();
      CollectComponents(results);
    }

    public Component[] GetComponents(Type type)
    {
      List<Component> result = new List<Component>();
      foreach (Component c in m_Components)
      {
        if (type.IsInstanceOfType(c) && !c.m_Destroyed)
        {
          result.Add(c);
        }
      }
      return result.ToArray();
    }

    private void CollectComponents<T>(List<T> result)
    {
      foreach (Component c in m_Components)
      {
        if (c is T && !c.m_Destroyed)
        {
          result.Add((T)(object)c);
        }
      }
    }

    public T GetComponentInChildren<T>()
    {
      return GetComponentInChildren<T>(false);
    }

    public T GetComponentInChildren<T>(bool includeInactive)
    {
      if (!includeInactive && !activeInHierarchy)
      {
        return default(T);
      }
      T found = GetComponent<T>();
      if (found != null)
      {
        return found;
      }
      foreach (Transform child in m_Transform.m_Children)
      {
        found = child.gameObject.GetComponentInChildren<T>(includeInactive);
        if (found != null)
        {
          return found;
        }
      }
      return default(T);
    }

    public T[] GetComponentsInChildren<T>()
    {
      return GetComponentsInChildren<T>(false);
    }

    public T[] GetComponentsInChildren<T>(bool includeInactive)
    {
      List<T> result = new List<T>();
      CollectInChildren(result, includeInactive);
      return result.ToArray();
    }

    private void CollectInChildren<T>(List<T> result, bool includeInactive)
    {
      if (!includeInactive && !activeInHierarchy)
      {
        return;
      }
      CollectComponents(result);
      foreach (Transform child in m_Transform.m_Children)
      {
        child.gameObject.CollectInChildren(result, includeInactive);
      }
    }

    public T GetComponentInParent<T>()
    {
      for (Transform t = m_Transform; t != null; t = t.m_Parent)
      {
        if (!t.gameObject.activeInHierarchy)
        {
          continue;
        }
        T found = t.gameObject.GetComponent<T>();
        if (found != null)
        {
          return found;
        }
      }
      return default(T);
    }

    public T[] GetComponentsInParent<T>()
    {
      List<T> result = new List<T>();
      for (Transform t = m_Transform; t != null; t = t.m_Parent)
      {
        if (t.gameObject.activeInHierarchy)
        {
          t.gameObject.CollectComponents(result);
        }
      }
      return result.ToArray();
    }

    // ---- messages ----

    public void SendMessage(string methodName)
    {
      SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
    }

    public void SendMessage(string methodName, object value)
    {
      SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
    }

    public void SendMessage(string methodName, SendMessageOptions options)
    {
      SendMessage(methodName, null, options);
    }

    public void SendMessage(string methodName, object value, SendMessageOptions options)
    {
      bool received = false;
      foreach (Component c in m_Components.ToArray())
      {
        MonoBehaviour mb = c as MonoBehaviour;
        if (mb != null && !mb.m_Destroyed && mb.SendMessageInternal(methodName, value))
        {
          received = true;
        }
      }
      if (!received && options == SendMessageOptions.RequireReceiver)
      {
        Debug.LogError("SendMessage " + methodName + " has no receiver!");
      }
    }

    // ---- find ----

    public static GameObject Find(string name)
    {
      if (name.IndexOf('/') < 0)
      {
        foreach (GameObject go in EngineLoop.s_GameObjects)
        {
          if (!go.m_Destroyed && go.name == name && go.activeInHierarchy)
          {
            return go;
          }
        }
        return null;
      }
      bool rootOnly = name.StartsWith("/");
      string path = rootOnly ? name.Substring(1) : name;
      int slash = path.IndexOf('/');
      string first = path.Substring(0, slash);
      string rest = path.Substring(slash + 1);
      foreach (GameObject go in EngineLoop.s_GameObjects)
      {
        if (go.m_Destroyed || go.name != first || (rootOnly && go.m_Transform.m_Parent != null))
        {
          continue;
        }
        Transform found = go.m_Transform.Find(rest);
        if (found != null && found.gameObject.activeInHierarchy)
        {
          return found.gameObject;
        }
      }
      return null;
    }
  }
}
