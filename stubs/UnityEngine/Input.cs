// Stand-in for Unity's Input (UnityEngine): the touches and keys of this frame, fed by the host through
// EngineLoop (TouchDown/TouchMove/TouchUp, PressKey). A finger reports Began in the first frame after it went
// down, then Moved or Stationary, and Ended in the first frame after it went up. "Mouse X"/"Mouse Y" are the
// first finger's movement this frame in pixels times 0.1 (Unity's default axis sensitivity).
using System.Collections.Generic;

namespace UnityEngine
{
  public static class Input
  {
    private sealed class Finger
    {
      public int Id;
      public Vector2 Position;
      public Vector2 FramePosition;
      public Vector2 Delta;
      public bool DownPending = true;
      public bool UpPending;
      public TouchPhase Phase;
    }

    private static readonly List<Finger> s_Fingers = new List<Finger>();
    private static readonly List<Touch> s_Touches = new List<Touch>();
    private static readonly HashSet<KeyCode> s_KeysPending = new HashSet<KeyCode>();
    private static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

    public static int touchCount
    {
      get { return s_Touches.Count; }
    }

    public static Touch GetTouch(int index)
    {
      return s_Touches[index];
    }

    public static bool GetKeyDown(KeyCode key)
    {
      return s_KeysDown.Contains(key);
    }

    public static float GetAxis(string axisName)
    {
      if (s_Touches.Count == 0)
      {
        return 0f;
      }
      Finger first = Find(s_Touches[0].fingerId);
      if (axisName == "Mouse X")
      {
        return first.Delta.x * 0.1f;
      }
      if (axisName == "Mouse Y")
      {
        return first.Delta.y * 0.1f;
      }
      return 0f;
    }

    private static Finger Find(int id)
    {
      foreach (Finger f in s_Fingers)
      {
        if (f.Id == id)
        {
          return f;
        }
      }
      return null;
    }

    internal static void TouchDown(int fingerId, Vector2 position)
    {
      Finger f = Find(fingerId);
      if (f != null && !f.UpPending)
      {
        f.Position = position;
        return;
      }
      s_Fingers.Add(new Finger { Id = fingerId, Position = position, FramePosition = position });
    }

    internal static void TouchMove(int fingerId, Vector2 position)
    {
      Finger f = Find(fingerId);
      if (f != null && !f.UpPending)
      {
        f.Position = position;
      }
    }

    internal static void TouchUp(int fingerId)
    {
      Finger f = Find(fingerId);
      if (f != null && !f.UpPending)
      {
        f.UpPending = true;
      }
    }

    internal static void PressKey(KeyCode key)
    {
      s_KeysPending.Add(key);
    }

    // Works out this frame's touches and keys; called by EngineLoop at the start of each frame.
    internal static void BeginFrame()
    {
      s_Fingers.RemoveAll(f => f.Phase == TouchPhase.Ended);
      s_Touches.Clear();
      HashSet<int> seen = new HashSet<int>();
      foreach (Finger f in s_Fingers)
      {
        if (!seen.Add(f.Id))
        {
          continue;
        }
        f.Delta = f.Position - f.FramePosition;
        f.FramePosition = f.Position;
        if (f.DownPending)
        {
          f.DownPending = false;
          f.Delta = Vector2.zero;
          f.Phase = TouchPhase.Began;
        }
        else if (f.UpPending)
        {
          f.Phase = TouchPhase.Ended;
        }
        else
        {
          f.Phase = f.Delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
        }
        s_Touches.Add(new Touch { fingerId = f.Id, position = f.Position, phase = f.Phase });
      }
      s_KeysDown.Clear();
      s_KeysDown.UnionWith(s_KeysPending);
      s_KeysPending.Clear();
    }

    internal static void ResetState()
    {
      s_Fingers.Clear();
      s_Touches.Clear();
      s_KeysPending.Clear();
      s_KeysDown.Clear();
    }
  }
}
