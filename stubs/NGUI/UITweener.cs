// Stand-in for NGUI's UITweener (global namespace): base of the tweens; each frame it moves its factor from 0 to 1
// (or back) over `duration` seconds after `delay`, eases it by `method`, and hands it to the subclass's OnUpdate.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
  public enum Method
  {
    Linear,
    EaseIn,
    EaseOut,
    EaseInOut
  }

  public enum Style
  {
    Once,
    Loop,
    PingPong
  }

  public delegate void OnFinished();

  public Method method = Method.Linear;
  public Style style = Style.Once;
  public float delay = 0f;
  public float duration = 1f;

  // Called once when a Once tween reaches its end, after the tween has switched itself off.
  public OnFinished onFinished;

  private float m_Factor = 0f;
  private float m_Direction = 1f;
  private bool m_Started = false;
  private float m_DelayLeft = 0f;

  public float tweenFactor
  {
    get { return m_Factor; }
    set { m_Factor = Mathf.Clamp01(value); }
  }

  protected void Update()
  {
    float delta = Time.deltaTime;
    if (!m_Started)
    {
      m_Started = true;
      m_DelayLeft = delay;
    }
    if (m_DelayLeft > 0f)
    {
      m_DelayLeft -= delta;
      if (m_DelayLeft > 0f)
      {
        return;
      }
      // The part of this frame left after the delay counts toward the tween.
      delta = -m_DelayLeft;
      m_DelayLeft = 0f;
    }

    m_Factor += (duration > 0f ? delta / duration : 1f) * m_Direction;

    if (style == Style.Loop)
    {
      if (m_Factor > 1f || m_Factor < 0f)
      {
        m_Factor -= Mathf.Floor(m_Factor);
      }
    }
    else if (style == Style.PingPong)
    {
      if (m_Factor > 1f)
      {
        m_Factor = Mathf.Clamp01(2f - m_Factor);
        m_Direction = -m_Direction;
      }
      else if (m_Factor < 0f)
      {
        m_Factor = Mathf.Clamp01(-m_Factor);
        m_Direction = -m_Direction;
      }
    }
    else if ((m_Direction > 0f && m_Factor >= 1f) || (m_Direction < 0f && m_Factor <= 0f))
    {
      m_Factor = Mathf.Clamp01(m_Factor);
      Sample(m_Factor, true);
      enabled = false;
      OnFinished callback = onFinished;
      if (callback != null)
      {
        callback();
      }
      return;
    }

    Sample(m_Factor, false);
  }

  // Plays toward the end (forward) or back toward the start, from where the factor is now.
  public void Play(bool forward)
  {
    m_Direction = forward ? 1f : -1f;
    enabled = true;
  }

  // Back to the start of the current direction, with the delay to wait again.
  public void Reset()
  {
    m_Started = false;
    m_Factor = m_Direction > 0f ? 0f : 1f;
    Sample(m_Factor, false);
  }

  public void Sample(float factor, bool isFinished)
  {
    float f = Mathf.Clamp01(factor);
    switch (method)
    {
      case Method.EaseIn:
        f = f * f;
        break;
      case Method.EaseOut:
        f = 1f - (1f - f) * (1f - f);
        break;
      case Method.EaseInOut:
        f = f * f * (3f - 2f * f);
        break;
    }
    OnUpdate(f, isFinished);
  }

  protected abstract void OnUpdate(float factor, bool isFinished);

  // Finds or adds a T on the object and sets it up to play once, forward, over `duration` seconds.
  public static T Begin<T>(GameObject go, float duration) where T : UITweener
  {
    T comp = go.GetComponent<T>();
    if (comp == null)
    {
      comp = go.AddComponent<T>();
    }
    comp.m_Started = false;
    comp.m_Factor = 0f;
    comp.m_Direction = 1f;
    comp.duration = duration;
    comp.delay = 0f;
    comp.method = Method.Linear;
    comp.style = Style.Once;
    comp.onFinished = null;
    comp.enabled = true;
    return comp;
  }
}
