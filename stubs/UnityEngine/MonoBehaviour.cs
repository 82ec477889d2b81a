// Stand-in for Unity's MonoBehaviour (UnityEngine): a script component. Its messages (Awake, Start, Update, ...)
// are found by name, public or not, also in base classes, and called by EngineLoop; coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
  public class MonoBehaviour : Behaviour
  {
    internal bool m_Awoken;
    internal bool m_Started;
    internal bool m_OnEnableSent;

    private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

    // The method that Unity would call for a message: the most derived one with that name and number of
    // parameters (0, or 1 for a message with an argument), any access.
    internal static MethodInfo FindMessage(Type type, string name, int parameterCount = 0)
    {
      Dictionary<string, MethodInfo> cache;
      if (!s_Messages.TryGetValue(type, out cache))
      {
        cache = new Dictionary<string, MethodInfo>();
        s_Messages[type] = cache;
      }
      string key = parameterCount == 0 ? name : name + "/" + parameterCount;
      MethodInfo method;
      if (cache.TryGetValue(key, out method))
      {
        return method;
      }
      for (Type t = type; t != null && t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
      {
        foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
          if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameterCount)
          {
            method = m;
            break;
          }
        }
      }
      cache[key] = method;
      return method;
    }

    internal bool HasMessage(string name)
    {
      return FindMessage(GetType(), name) != null;
    }

    // Calls a message if the script has it; an exception is logged, as Unity does, and the loop goes on.
    internal void CallMessage(string name)
    {
      CallMethod(FindMessage(GetType(), name), null);
    }

    internal void CallMessage(string name, object argument)
    {
      CallMethod(FindMessage(GetType(), name, 1), new object[] { argument });
    }

    private void CallMethod(MethodInfo method, object[] args)
    {
      if (method == null)
      {
        return;
      }
      object result;
      try
      {
        result = method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
      }
      catch (Exception e)
      {
        Debug.LogException(e);
        return;
      }
      IEnumerator routine = result as IEnumerator;
      if (routine != null && m_GameObject.activeInHierarchy)
      {
        StartCoroutine(routine);
      }
    }

    // SendMessage: the method with that name taking the value, or taking nothing.
    internal bool SendMessageInternal(string methodName, object value)
    {
      if (value != null && FindMessage(GetType(), methodName, 1) != null)
      {
        CallMessage(methodName, value);
        return true;
      }
      if (FindMessage(GetType(), methodName) != null)
      {
        CallMessage(methodName);
        return true;
      }
      if (FindMessage(GetType(), methodName, 1) != null)
      {
        CallMessage(methodName, value);
        return true;
      }
      return false;
    }

    // ---- coroutines ----

    public Coroutine StartCoroutine(IEnumerator routine)
    {
      if (routine == null)
      {
        throw new NullReferenceException("routine is null");
      }
      if (m_GameObject == null || !m_GameObject.activeInHierarchy || !m_GameObject.m_InWorld)
      {
        Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
        return null;
      }
      Coroutine coroutine = new Coroutine(this, routine);
      EngineLoop.s_Coroutines.Add(coroutine);
      coroutine.Advance();
      return coroutine;
    }

    public void StopCoroutine(Coroutine routine)
    {
      if (routine != null && routine.m_Owner == this)
      {
        routine.Stop();
      }
    }

    public void StopCoroutine(IEnumerator routine)
    {
      foreach (Coroutine c in EngineLoop.s_Coroutines.ToArray())
      {
        if (c.m_Owner == this && c.m_Root == routine)
        {
          c.Stop();
        }
      }
    }

    public void StopAllCoroutines()
    {
      foreach (Coroutine c in EngineLoop.s_Coroutines.ToArray())
      {
        if (c.m_Owner == this)
        {
          c.Stop();
        }
      }
    }

    // ---- Invoke ----

    public void Invoke(string methodName, float time)
    {
      EngineLoop.s_Invokes.Add(new EngineLoop.PendingInvoke(this, methodName, Time.time + time));
    }
  }
}
