// Stand-in for Unity's ParticleSystem (UnityEngine): keeps the playing state, its time and the module settings the game
// sets (main, emission, shape, trails); the module structs write through to the system as in Unity. No particles are
// simulated or drawn.
namespace UnityEngine
{
  public sealed class ParticleSystem : Component
  {
    public struct MinMaxCurve
    {
      private float m_Constant;
      private float m_ConstantMin;
      private float m_ConstantMax;

      public MinMaxCurve(float constant)
      {
        m_Constant = constant;
        m_ConstantMin = constant;
        m_ConstantMax = constant;
      }

      // A value picked between two constants.
      public MinMaxCurve(float min, float max)
      {
        // Unity keeps constant and constantMax as one value, so setting constant there also
        // changes constantMax; here constant is a separate copy that only starts at max, and
        // constantMin and constantMax cannot be set at all, unlike Unity.
        m_Constant = max;
        m_ConstantMin = min;
        m_ConstantMax = max;
      }

      public float constant
      {
        get { return m_Constant; }
        set { m_Constant = value; }
      }

      public float constantMin
      {
        get { return m_ConstantMin; }
      }

      public float constantMax
      {
        get { return m_ConstantMax; }
      }

      public static implicit operator MinMaxCurve(float constant)
      {
        return new MinMaxCurve(constant);
      }
    }

    public struct MinMaxGradient
    {
      private Color m_Color;

      public MinMaxGradient(Color color)
      {
        m_Color = color;
      }

      public Color color
      {
        get { return m_Color; }
        set { m_Color = value; }
      }

      public static implicit operator MinMaxGradient(Color color)
      {
        return new MinMaxGradient(color);
      }
    }

    public struct MainModule
    {
      private readonly ParticleSystem m_System;

      internal MainModule(ParticleSystem system)
      {
        m_System = system;
      }

      public MinMaxCurve startLifetime
      {
        get { return m_System.m_StartLifetime; }
        set { m_System.m_StartLifetime = value; }
      }

      public MinMaxCurve startSpeed
      {
        get { return m_System.m_StartSpeed; }
        set { m_System.m_StartSpeed = value; }
      }

      public MinMaxCurve startSize
      {
        get { return m_System.m_StartSize; }
        set { m_System.m_StartSize = value; }
      }

      public MinMaxGradient startColor
      {
        get { return m_System.m_StartColor; }
        set { m_System.m_StartColor = value; }
      }
    }

    public struct EmissionModule
    {
      private readonly ParticleSystem m_System;

      internal EmissionModule(ParticleSystem system)
      {
        m_System = system;
      }

      public bool enabled
      {
        get { return m_System.m_EmissionEnabled; }
        set { m_System.m_EmissionEnabled = value; }
      }

      public MinMaxCurve rateOverTime
      {
        get { return m_System.m_RateOverTime; }
        set { m_System.m_RateOverTime = value; }
      }

      public MinMaxCurve rate
      {
        get { return m_System.m_RateOverTime; }
        set { m_System.m_RateOverTime = value; }
      }
    }

    public struct ShapeModule
    {
      private readonly ParticleSystem m_System;

      internal ShapeModule(ParticleSystem system)
      {
        m_System = system;
      }

      public Vector3 scale
      {
        get { return m_System.m_ShapeScale; }
        set { m_System.m_ShapeScale = value; }
      }
    }

    public struct TrailModule
    {
      private readonly ParticleSystem m_System;

      internal TrailModule(ParticleSystem system)
      {
        m_System = system;
      }

      public MinMaxCurve lifetime
      {
        get { return m_System.m_TrailLifetime; }
        set { m_System.m_TrailLifetime = value; }
      }
    }

    public float m_Duration = 5f;
    public bool m_Looping = true;
    public MinMaxCurve m_StartLifetime = new MinMaxCurve(5f);
    public MinMaxCurve m_StartSpeed = new MinMaxCurve(5f);
    public MinMaxCurve m_StartSize = new MinMaxCurve(1f);
    public MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);
    public bool m_EmissionEnabled = true;
    public MinMaxCurve m_RateOverTime = new MinMaxCurve(10f);
    public Vector3 m_ShapeScale = Vector3.one;
    public MinMaxCurve m_TrailLifetime = new MinMaxCurve(1f);
    private bool m_Playing;
    private bool m_Paused;
    private bool m_Stopping;
    private float m_Time;
    private float m_LastTime = -1f;

    public MainModule main { get { return new MainModule(this); } }
    public EmissionModule emission { get { return new EmissionModule(this); } }
    public ShapeModule shape { get { return new ShapeModule(this); } }
    public TrailModule trails { get { return new TrailModule(this); } }

    public bool isPlaying { get { Advance(); return m_Playing && !m_Paused; } }

    public void Play()
    {
      Play(true);
    }

    public void Play(bool withChildren)
    {
      foreach (ParticleSystem system in Systems(withChildren))
      {
        system.Advance();
        if (!system.m_Playing || system.m_Stopping)
        {
          system.m_Time = 0f;
        }
        system.m_Playing = true;
        system.m_Paused = false;
        system.m_Stopping = false;
      }
    }

    public void Stop()
    {
      Stop(true);
    }

    // Stops emitting; the particles already out live their lifetime, after which the system counts as stopped.
    public void Stop(bool withChildren)
    {
      foreach (ParticleSystem system in Systems(withChildren))
      {
        system.Advance();
        if (system.m_Playing && !system.m_Stopping)
        {
          system.m_Stopping = true;
          system.m_Time = 0f;
        }
        system.m_Paused = false;
      }
    }

    public void Pause()
    {
      Pause(true);
    }

    public void Pause(bool withChildren)
    {
      foreach (ParticleSystem system in Systems(withChildren))
      {
        system.Advance();
        system.m_Paused = true;
      }
    }

    public void Clear()
    {
      Clear(true);
    }

    public void Clear(bool withChildren)
    {
      foreach (ParticleSystem system in Systems(withChildren))
      {
        system.Advance();
        if (system.m_Stopping)
        {
          system.m_Playing = false;
          system.m_Stopping = false;
        }
      }
    }

    /// <summary>
    /// Unlike Unity, which emits count particles at once, this stub ignores count and makes no
    /// particle; it only brings the clock up to date.
    /// </summary>
    public void Emit(int count)
    {
      Advance();
    }

    private ParticleSystem[] Systems(bool withChildren)
    {
      return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
    }

    private void Advance()
    {
      float now = Time.time;
      // Unity steps a playing system every frame, but here time moves only when a member calls
      // Advance, which catches up by the Time.time passed since the previous call.
      if (m_LastTime >= 0f && now > m_LastTime && m_Playing && !m_Paused && gameObject.activeInHierarchy)
      {
        Step(now - m_LastTime);
      }
      m_LastTime = now;
    }

    private void Step(float dt)
    {
      m_Time += dt;
      if (m_Stopping)
      {
        // Unlike Unity, which waits for the last live particle to die, the stop ends after one
        // start lifetime, taken from constant. For example, with a lifetime of 5, isPlaying turns
        // false once 5 seconds of Time.time have passed after Stop.
        if (m_Time >= m_StartLifetime.constant)
        {
          m_Playing = false;
          m_Stopping = false;
          m_Time = 0f;
        }
      }
      else if (!m_Looping && m_Time >= m_Duration)
      {
        m_Stopping = true;
        m_Time -= m_Duration;
        Step(0f);
      }
      else if (m_Looping && m_Duration > 0f && m_Time >= m_Duration)
      {
        m_Time %= m_Duration;
      }
    }
  }
}
