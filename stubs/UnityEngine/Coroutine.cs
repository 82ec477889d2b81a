// Stand-in for Unity's Coroutine (UnityEngine): a running IEnumerator of a MonoBehaviour, resumed by EngineLoop
// after Update (yield null, WaitForSeconds, AsyncOperation), at the end of the frame (WaitForEndOfFrame),
// at once when a nested IEnumerator or awaited Coroutine ends.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
  public sealed class Coroutine : YieldInstruction
  {
    internal readonly MonoBehaviour m_Owner;
    internal readonly IEnumerator m_Root;
    private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
    private readonly List<Coroutine> m_Waiters = new List<Coroutine>();

    internal bool m_Done;
    internal int m_ReadyFrame;
    internal float m_ResumeTime;
    internal bool m_EndOfFrame;
    internal AsyncOperation m_Operation;
    internal Coroutine m_WaitingFor;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
      m_Owner = owner;
      m_Root = routine;
      m_Stack.Push(routine);
    }

    // Whether the loop's coroutine step (after Update) may resume it now.
    internal bool ReadyAfterUpdate()
    {
      if (m_Done || m_EndOfFrame || m_WaitingFor != null)
      {
        return false;
      }
      if (Time.frameCount < m_ReadyFrame)
      {
        return false;
      }
      if (m_Operation != null)
      {
        return m_Operation.isDone;
      }
      return Time.time >= m_ResumeTime;
    }

    internal void Stop()
    {
      if (m_Done)
      {
        return;
      }
      m_Done = true;
      m_Stack.Clear();
      EngineLoop.s_Coroutines.Remove(this);
    }

    internal void Advance()
    {
      m_EndOfFrame = false;
      m_Operation = null;
      m_WaitingFor = null;
      m_ResumeTime = 0f;
      m_ReadyFrame = Time.frameCount + 1;
      while (!m_Done)
      {
        if (m_Owner.m_Destroyed)
        {
          Stop();
          return;
        }
        IEnumerator top = m_Stack.Peek();
        bool moved;
        try
        {
          moved = top.MoveNext();
        }
        catch (Exception e)
        {
          Debug.LogException(e);
          Finish();
          return;
        }
        if (m_Done)
        {
          return;
        }
        if (!moved)
        {
          m_Stack.Pop();
          if (m_Stack.Count == 0)
          {
            Finish();
            return;
          }
          continue;
        }
        object current = top.Current;
        if (current is IEnumerator)
        {
          m_Stack.Push((IEnumerator)current);
          continue;
        }
        if (current is WaitForSeconds)
        {
          m_ResumeTime = Time.time + ((WaitForSeconds)current).m_Seconds;
        }
        else if (current is WaitForEndOfFrame)
        {
          m_EndOfFrame = true;
        }
        else if (current is AsyncOperation)
        {
          m_Operation = (AsyncOperation)current;
        }
        else if (current is Coroutine)
        {
          Coroutine other = (Coroutine)current;
          if (!other.m_Done)
          {
            m_WaitingFor = other;
            other.m_Waiters.Add(this);
          }
        }
        // Any other yielded value resumes in the next frame's coroutine step here, after Update;
        // Unity instead resumes a WaitForFixedUpdate after the next fixed step.
        return;
      }
    }

    private void Finish()
    {
      Stop();
      foreach (Coroutine waiter in m_Waiters.ToArray())
      {
        if (!waiter.m_Done && waiter.m_WaitingFor == this)
        {
          waiter.Advance();
        }
      }
      m_Waiters.Clear();
    }
  }
}
