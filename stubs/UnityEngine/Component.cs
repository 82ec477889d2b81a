// Stand-in for Unity's Component (UnityEngine): a part of a GameObject; forwards gameObject, transform, tag,
// name and the GetComponent family to its GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  /// <summary>
  /// Takes its GameObject from GameObject.s_ConstructingFor at construction, not from an engine
  /// binding as in Unity. When that GameObject is null, transform and name read null and a name set
  /// is dropped, but tag, CompareTag, the component lookups and SendMessage use it without a null
  /// check.
  /// </summary>
  public class Component : Object
  {
    internal GameObject m_GameObject;

    public Component()
    {
      m_GameObject = GameObject.s_ConstructingFor;
    }

    public GameObject gameObject
    {
      get { return m_GameObject; }
    }

    public Transform transform
    {
      get { return m_GameObject != null ? m_GameObject.transform : null; }
    }

    internal override string GetNameInternal()
    {
      return m_GameObject != null ? m_GameObject.name : null;
    }

    internal override void SetNameInternal(string value)
    {
      if (m_GameObject != null)
      {
        m_GameObject.name = value;
      }
    }

    public string tag
    {
      get { return m_GameObject.tag; }
      set { m_GameObject.tag = value; }
    }

    public bool CompareTag(string tag)
    {
      return m_GameObject.CompareTag(tag);
    }

    public T GetComponent<T>()
    {
      return m_GameObject.GetComponent<T>();
    }

    public Component GetComponent(Type type)
    {
      return m_GameObject.GetComponent(type);
    }

    public T[] GetComponents<T>()
    {
      return m_GameObject.GetComponents<T>();
    }

    public void GetComponents<T>(List<T> results)
    {
      m_GameObject.GetComponents(results);
    }

    public Component[] GetComponents(Type type)
    {
      return m_GameObject.GetComponents(type);
    }

    public T GetComponentInChildren<T>()
    {
      return m_GameObject.GetComponentInChildren<T>(false);
    }

    public T GetComponentInChildren<T>(bool includeInactive)
    {
      return m_GameObject.GetComponentInChildren<T>(includeInactive);
    }

    public T[] GetComponentsInChildren<T>()
    {
      return m_GameObject.GetComponentsInChildren<T>(false);
    }

    public T[] GetComponentsInChildren<T>(bool includeInactive)
    {
      return m_GameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public T GetComponentInParent<T>()
    {
      return m_GameObject.GetComponentInParent<T>();
    }

    public T[] GetComponentsInParent<T>()
    {
      return m_GameObject.GetComponentsInParent<T>();
    }

    public void SendMessage(string methodName)
    {
      m_GameObject.SendMessage(methodName);
    }

    public void SendMessage(string methodName, object value)
    {
      m_GameObject.SendMessage(methodName, value);
    }

    public void SendMessage(string methodName, SendMessageOptions options)
    {
      m_GameObject.SendMessage(methodName, options);
    }

    public void SendMessage(string methodName, object value, SendMessageOptions options)
    {
      m_GameObject.SendMessage(methodName, value, options);
    }
  }
}
