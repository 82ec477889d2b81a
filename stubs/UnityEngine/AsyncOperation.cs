// Stand-in for Unity's AsyncOperation (UnityEngine): a scene load/unload or a resource request that finishes
// one frame after it was started (while allowSceneActivation is true); a coroutine may yield it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  public class AsyncOperation : YieldInstruction
  {
    private static readonly List<AsyncOperation> s_Pending = new List<AsyncOperation>();

    private readonly int m_StartFrame;
    private Action m_Complete;
    private bool m_IsDone;

    public bool allowSceneActivation = true;

    internal AsyncOperation(Action complete)
    {
      m_StartFrame = Time.frameCount;
      m_Complete = complete;
      s_Pending.Add(this);
    }

    public bool isDone
    {
      get { return m_IsDone; }
    }

    public float progress
    {
      get { return m_IsDone ? 1f : (Time.frameCount > m_StartFrame ? 0.9f : 0f); }
    }

    internal static void StepAll()
    {
      foreach (AsyncOperation operation in s_Pending.ToArray())
      {
        if (Time.frameCount > operation.m_StartFrame && operation.allowSceneActivation)
        {
          s_Pending.Remove(operation);
          Action complete = operation.m_Complete;
          operation.m_Complete = null;
          if (complete != null)
          {
            complete();
          }
          operation.m_IsDone = true;
        }
      }
    }

    internal static void ResetState()
    {
      s_Pending.Clear();
    }
  }
}
