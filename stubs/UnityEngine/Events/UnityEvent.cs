// Stand-in for Unity's UnityEvent and UnityAction (UnityEngine.Events): a list of listeners called in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
  public delegate void UnityAction();

  public delegate void UnityAction<T0>(T0 arg0);

  [Serializable]
  public abstract class UnityEventBase
  {
    public abstract void RemoveAllListeners();
  }

  [Serializable]
  public class UnityEvent : UnityEventBase
  {
    /// <summary>
    /// Only listeners added in code are held here; Unity's UnityEvent also invokes the persistent
    /// listeners set in the Inspector.
    /// </summary>
    private readonly List<UnityAction> m_Listeners = new List<UnityAction>();

    public void AddListener(UnityAction call)
    {
      m_Listeners.Add(call);
    }

    public void RemoveListener(UnityAction call)
    {
      m_Listeners.Remove(call);
    }

    public override void RemoveAllListeners()
    {
      m_Listeners.Clear();
    }

    public void Invoke()
    {
      foreach (UnityAction call in m_Listeners.ToArray())
        call();
    }
  }

  [Serializable]
  public abstract class UnityEvent<T0> : UnityEventBase
  {
    private readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();

    public void AddListener(UnityAction<T0> call)
    {
      m_Listeners.Add(call);
    }

    public void RemoveListener(UnityAction<T0> call)
    {
      m_Listeners.Remove(call);
    }

    public override void RemoveAllListeners()
    {
      m_Listeners.Clear();
    }

    public void Invoke(T0 arg0)
    {
      foreach (UnityAction<T0> call in m_Listeners.ToArray())
        call(arg0);
    }
  }
}
