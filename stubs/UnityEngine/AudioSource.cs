// Stand-in for Unity's AudioSource (UnityEngine): keeps clip, volume, pitch, loop and the playing state; the play
// position runs with the frame time at the pitch and a clip that does not loop stops at its end. Nothing is heard.
namespace UnityEngine
{
  public class AudioSource : Behaviour
  {
    public AudioClip m_Clip;
    public float m_Volume = 1f;
    public float m_Pitch = 1f;
    public bool m_Loop;
    private bool m_Playing;
    private bool m_Paused;
    private float m_Time;
    private float m_Delay;
    private float m_LastTime = -1f;

    public AudioClip clip
    {
      get { return m_Clip; }
      set { m_Clip = value; }
    }

    public float volume
    {
      get { return m_Volume; }
      set { m_Volume = Mathf.Clamp01(value); }
    }

    public float pitch
    {
      get { return m_Pitch; }
      set { m_Pitch = value; }
    }

    public bool loop
    {
      get { return m_Loop; }
      set { m_Loop = value; }
    }

    public float time
    {
      get
      {
        Advance();
        return m_Time;
      }
      set
      {
        Advance();
        m_Time = value;
      }
    }

    public bool isPlaying
    {
      get
      {
        Advance();
        return m_Playing && !m_Paused;
      }
    }

    public void Play()
    {
      PlayDelayed(0f);
    }

    public void PlayDelayed(float delay)
    {
      Advance();
      if (m_Clip == null)
      {
        return;
      }
      m_Playing = true;
      m_Paused = false;
      m_Time = 0f;
      m_Delay = delay;
    }

    public void Stop()
    {
      Advance();
      m_Playing = false;
      m_Paused = false;
      m_Time = 0f;
    }

    public void Pause()
    {
      Advance();
      m_Paused = true;
    }

    private void Advance()
    {
      // Play time here follows scaled Time.time, so it halts at timeScale 0; Unity plays audio on
      // its own clock whatever Time.timeScale is.
      float now = Time.time;
      if (m_LastTime >= 0f && now > m_LastTime && m_Playing && !m_Paused && enabled && gameObject.activeInHierarchy)
      {
        float dt = now - m_LastTime;
        if (m_Delay > 0f)
        {
          float used = System.Math.Min(m_Delay, dt);
          m_Delay -= used;
          dt -= used;
        }
        m_Time += dt * m_Pitch;
        float length = m_Clip != null ? m_Clip.length : 0f;
        if (m_Time >= length)
        {
          if (m_Loop && length > 0f)
          {
            m_Time %= length;
          }
          else
          {
            m_Playing = false;
            m_Time = 0f;
          }
        }
      }
      m_LastTime = now;
    }
  }
}
