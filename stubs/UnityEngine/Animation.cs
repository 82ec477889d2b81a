// Stand-in for Unity's legacy Animation, AnimationState and AnimationClip (UnityEngine): the component keeps one state
// per clip (time, speed, weight, wrap mode, enabled); a playing state's time runs with the frame time and a state
// that does not loop stops at its clip's end. Nothing is moved by the clips (their curves are art).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
  public enum WrapMode
  {
    Once = 1,
    Loop = 2,
    PingPong = 4,
    Default = 0,
    ClampForever = 8,
    Clamp = 1
  }

  public enum AnimationCullingType
  {
    AlwaysAnimate = 0,
    BasedOnRenderers = 1
  }

  public sealed class AnimationClip : Object
  {
    public float m_Length;
    public WrapMode m_WrapMode;

    public float length
    {
      get { return m_Length; }
    }
  }

  [System.Serializable]
  public sealed class AnimationState
  {
    internal AnimationClip m_Clip;
    internal string m_Name;
    internal float m_Time;
    internal float m_Speed = 1f;
    internal float m_Weight;
    internal bool m_Enabled;
    internal WrapMode m_WrapMode;

    public string name { get { return m_Name; } }
    public AnimationClip clip { get { return m_Clip; } }
    public float length { get { return m_Clip != null ? m_Clip.length : 0f; } }

    public float time
    {
      get { return m_Time; }
      set { m_Time = value; }
    }

    public float normalizedTime
    {
      get { return length > 0f ? m_Time / length : 0f; }
      set { m_Time = value * length; }
    }

    public float speed
    {
      get { return m_Speed; }
      set { m_Speed = value; }
    }

    public float weight
    {
      get { return m_Weight; }
      set { m_Weight = value; }
    }

    public bool enabled
    {
      get { return m_Enabled; }
      set { m_Enabled = value; }
    }

    internal bool Loops(WrapMode componentMode)
    {
      WrapMode mode = m_WrapMode != WrapMode.Default ? m_WrapMode : componentMode;
      return mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever;
    }
  }

  public sealed class Animation : Behaviour, IEnumerable
  {
    public AnimationClip m_Animation;
    public AnimationClip[] m_Animations = new AnimationClip[0];
    public bool m_PlayAutomatically = true;
    public WrapMode m_WrapMode;
    public AnimationCullingType m_CullingType;
    private List<AnimationState> m_States;
    private string m_Queued;
    private float m_LastTime = -1f;

    public AnimationClip clip
    {
      get { return m_Animation; }
      set { m_Animation = value; }
    }

    public bool playAutomatically
    {
      get { return m_PlayAutomatically; }
      set { m_PlayAutomatically = value; }
    }

    public AnimationCullingType cullingType
    {
      get { return m_CullingType; }
      set { m_CullingType = value; }
    }

    // The state of the named clip; a name with no clip (its art is missing) gets a blank clip of that name.
    public AnimationState this[string name]
    {
      get
      {
        foreach (AnimationState state in States())
        {
          if (state.m_Name == name)
          {
            return state;
          }
        }
        // Unity gives null for a name with no clip, but this stub adds a state of length 0, so
        // callers never get null here.
        AnimationClip blank = new AnimationClip();
        blank.name = name;
        return AddState(blank);
      }
    }

    public bool isPlaying
    {
      get
      {
        Advance();
        foreach (AnimationState state in m_States)
        {
          if (state.m_Enabled)
          {
            return true;
          }
        }
        return false;
      }
    }

    public bool IsPlaying(string name)
    {
      Advance();
      AnimationState state = this[name];
      return state.m_Enabled;
    }

    public bool Play()
    {
      return m_Animation != null && Play(m_Animation.name);
    }

    // Plays the named clip from its start, stopping the others.
    public bool Play(string animation)
    {
      Advance();
      m_Queued = null;
      AnimationState target = this[animation];
      foreach (AnimationState state in m_States)
      {
        if (state != target)
        {
          state.m_Enabled = false;
          state.m_Weight = 0f;
        }
      }
      if (!target.m_Enabled)
      {
        target.m_Time = 0f;
      }
      target.m_Enabled = true;
      target.m_Weight = 1f;
      // This stub always returns true, even when no clip has that name, while Unity returns false
      // when the animation cannot be played.
      return true;
    }

    public void CrossFade(string animation)
    {
      Play(animation);
    }

    /// <summary>
    /// fadeLength is ignored and the switch is instant, while Unity fades the weights over that
    /// many seconds.
    /// </summary>
    public void CrossFade(string animation, float fadeLength)
    {
      Play(animation);
    }

    // Plays the named clip once the ones playing now have finished.
    public AnimationState CrossFadeQueued(string animation)
    {
      AnimationState state = this[animation];
      if (isPlaying)
      {
        m_Queued = animation;
      }
      else
      {
        Play(animation);
      }
      // Unity returns a new queued copy of the state, while this stub returns the clip's own
      // state.
      return state;
    }

    // The clip of that name among the component's own clips, or null.
    public AnimationClip GetClip(string name)
    {
      if (m_Animation != null && m_Animation.name == name)
      {
        return m_Animation;
      }
      foreach (AnimationClip c in m_Animations)
      {
        if (c != null && c.name == name)
        {
          return c;
        }
      }
      return null;
    }

    public void Blend(string animation, float targetWeight)
    {
      Advance();
      AnimationState state = this[animation];
      // Unity fades the weight toward targetWeight over 0.3 seconds, but here it is set at once.
      state.m_Enabled = true;
      state.m_Weight = targetWeight;
    }

    public void Stop()
    {
      Advance();
      m_Queued = null;
      foreach (AnimationState state in m_States)
      {
        state.m_Enabled = false;
        state.m_Time = 0f;
      }
    }

    public void Rewind()
    {
      Advance();
      foreach (AnimationState state in m_States)
      {
        state.m_Time = 0f;
      }
    }

    // Applies the states' current times; with no curves to apply, only the clock is brought up to date.
    public void Sample()
    {
      Advance();
    }

    public IEnumerator GetEnumerator()
    {
      return States().GetEnumerator();
    }

    private List<AnimationState> States()
    {
      if (m_States == null)
      {
        m_States = new List<AnimationState>();
        if (m_Animation != null)
        {
          AddState(m_Animation);
        }
        foreach (AnimationClip c in m_Animations)
        {
          if (c != null && m_States.TrueForAll(s => s.m_Name != c.name))
          {
            AddState(c);
          }
        }
      }
      return m_States;
    }

    private AnimationState AddState(AnimationClip c)
    {
      AnimationState state = new AnimationState();
      state.m_Clip = c;
      state.m_Name = c.name;
      state.m_WrapMode = c.m_WrapMode;
      States().Add(state);
      return state;
    }

    /// <summary>
    /// Time moves only when a member is called, by the Time.time that has passed since the last
    /// call, while Unity moves it every frame. The first call only sets the clock.
    /// </summary>
    private void Advance()
    {
      States();
      float now = Time.time;
      if (m_LastTime >= 0f && now > m_LastTime && enabled && gameObject.activeInHierarchy)
      {
        float dt = now - m_LastTime;
        foreach (AnimationState state in m_States)
        {
          if (!state.m_Enabled)
          {
            continue;
          }
          state.m_Time += dt * state.m_Speed;
          if (!state.Loops(m_WrapMode) && (state.m_Time >= state.length || state.m_Time < 0f))
          {
            state.m_Enabled = false;
            state.m_Time = 0f;
          }
        }
      }
      m_LastTime = now;
      if (m_Queued != null && m_States.TrueForAll(s => !s.m_Enabled))
      {
        string queued = m_Queued;
        m_Queued = null;
        Play(queued);
      }
    }
  }
}
