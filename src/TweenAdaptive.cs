/*
 * Animates a transform's world position, local position, local Euler angles and local scale with
 * one component per object. Each part lerps from the value it has at Go to its target over its own
 * duration. Setting a part only marks it; Go reads the start values and starts every marked part.
 * Update advances the running parts each frame and, when none are left, calls the finish method
 * once. Stop clears every part and the finish method, so chains start with it to drop whatever was
 * running.
 */
using System;
using UnityEngine;

/// <summary>
/// Tween component that is set up in a chain: Begin(object).Stop().LocalPosition(..).LocalScale(..)
/// .FinishMethod(..).Go(). Position, local position, local rotation and local scale each run with
/// their own duration; the finish method is called once every started part has ended. A new part
/// replaces the running part of the same kind.
/// </summary>
public class TweenAdaptive : MonoBehaviour
{
    protected class Part
    {
        /// <summary>
        /// Target given but not started; only Go turns it into a running part.
        /// </summary>
        public bool m_Set;
        public bool m_Running;
        public Vector3 m_From;
        public Vector3 m_To;
        public float m_Duration;
        public float m_Time;
        public bool m_UnscaledTime;

        /// <summary>
        /// Stops the part until Go, so a new target never runs on from the old part's start value.
        /// </summary>
        public void Setup(Vector3 to, float duration, bool unscaledTime)
        {
            m_Set = true;
            m_Running = false;
            m_To = to;
            m_Duration = duration;
            m_UnscaledTime = unscaledTime;
        }

        public void Start(Vector3 from)
        {
            m_From = from;
            m_Time = 0;
            m_Set = false;
            m_Running = true;
        }

        // Returns the eased progress (0..1) after advancing the time; ends the part at 1.
        public float Advance(float delta, float unscaledDelta, float velocity)
        {
            m_Time += m_UnscaledTime ? unscaledDelta : delta;
            // Zero or negative duration jumps to 1 at the first advance. Duration 0.5, velocity 2,
            // 0.25 s in: t = 0.5, eased 0.25.
            float t = m_Duration <= 0 ? 1 : Mathf.Clamp01(m_Time / m_Duration);
            if (t >= 1)
            {
                m_Running = false;
            }
            return velocity == 1 ? t : Mathf.Pow(t, velocity);
        }
    }

    protected Part m_Position = new Part();
    protected Part m_LocalPosition = new Part();
    protected Part m_LocalRotation = new Part();
    protected Part m_LocalScale = new Part();

    protected DynamicPosition m_DynamicPosition;
    protected float m_PositionVelocity = 1;
    protected Action m_FinishMethod;
    protected bool m_Running;

    public static TweenAdaptive Begin(GameObject go)
    {
        // Reuses the component already on the object, so a new chain on it acts on the same parts.
        TweenAdaptive tween = go.GetComponent<TweenAdaptive>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenAdaptive>();
        }
        return tween;
    }

    public static TweenAdaptive Begin(Transform t)
    {
        return Begin(t.gameObject);
    }

    /// <summary>
    /// Stops every running part without calling the finish method.
    /// </summary>
    public TweenAdaptive Stop()
    {
        m_Position.m_Running = m_Position.m_Set = false;
        m_LocalPosition.m_Running = m_LocalPosition.m_Set = false;
        m_LocalRotation.m_Running = m_LocalRotation.m_Set = false;
        m_LocalScale.m_Running = m_LocalScale.m_Set = false;
        m_FinishMethod = null;
        m_PositionVelocity = 1;
        m_Running = false;
        return this;
    }

    /// <summary>
    /// World position; when a DynamicPosition is given the position goes through it.
    /// </summary>
    public TweenAdaptive Position(Vector3 to, float duration, DynamicPosition dynamicPosition = null)
    {
        m_Position.Setup(to, duration, false);
        // Null clears a DynamicPosition from an earlier call; Go still reads the start from
        // transform.position.
        m_DynamicPosition = dynamicPosition;
        return this;
    }

    /// <summary>
    /// Power of the position curve: 1 moves evenly, 2 starts slow and speeds up like a fall.
    /// </summary>
    public TweenAdaptive PositionVelocity(float velocity)
    {
        m_PositionVelocity = velocity;
        return this;
    }

    public TweenAdaptive LocalPosition(Vector3 to, float duration)
    {
        m_LocalPosition.Setup(to, duration, false);
        return this;
    }

    public TweenAdaptive LocalRotation(Vector3 to, float duration)
    {
        m_LocalRotation.Setup(to, duration, false);
        return this;
    }

    public TweenAdaptive LocalScale(Vector3 to, float duration, bool useUnscaledTime = false)
    {
        m_LocalScale.Setup(to, duration, useUnscaledTime);
        return this;
    }

    public TweenAdaptive FinishMethod(Action method)
    {
        m_FinishMethod = method;
        return this;
    }

    public TweenAdaptive Go()
    {
        if (m_Position.m_Set)
        {
            m_Position.Start(transform.position);
        }
        if (m_LocalPosition.m_Set)
        {
            m_LocalPosition.Start(transform.localPosition);
        }
        if (m_LocalRotation.m_Set)
        {
            m_LocalRotation.Start(transform.localEulerAngles);
        }
        if (m_LocalScale.m_Set)
        {
            m_LocalScale.Start(transform.localScale);
        }
        // With no part set, Update finds nothing running and calls the finish method on the next
        // frame.
        m_Running = true;
        // Re-enables the component if it was disabled, so Update runs again.
        enabled = true;
        return this;
    }

    protected void Update()
    {
        if (!m_Running)
        {
            return;
        }

        float delta = Time.deltaTime;
        float unscaledDelta = Time.unscaledDeltaTime;

        if (m_Position.m_Running)
        {
            // Only the world position takes the velocity curve; the other parts move evenly.
            Vector3 p = Vector3.LerpUnclamped(m_Position.m_From, m_Position.m_To, m_Position.Advance(delta, unscaledDelta, m_PositionVelocity));
            if (m_DynamicPosition != null)
            {
                m_DynamicPosition.SetGamePosition(p);
            }
            else
            {
                transform.position = p;
            }
        }
        if (m_LocalPosition.m_Running)
        {
            transform.localPosition = Vector3.LerpUnclamped(m_LocalPosition.m_From, m_LocalPosition.m_To, m_LocalPosition.Advance(delta, unscaledDelta, 1));
        }
        if (m_LocalRotation.m_Running)
        {
            float t = m_LocalRotation.Advance(delta, unscaledDelta, 1);
            Vector3 from = m_LocalRotation.m_From;
            Vector3 to = m_LocalRotation.m_To;
            // LerpAngle takes the short way per axis: from 350 to 10 degrees it turns 20 through
            // 0, not 340 back.
            transform.localEulerAngles = new Vector3(Mathf.LerpAngle(from.x, to.x, t), Mathf.LerpAngle(from.y, to.y, t), Mathf.LerpAngle(from.z, to.z, t));
        }
        if (m_LocalScale.m_Running)
        {
            // Local scale alone can run on unscaled time, so it keeps moving while Time.timeScale
            // is 0.
            transform.localScale = Vector3.LerpUnclamped(m_LocalScale.m_From, m_LocalScale.m_To, m_LocalScale.Advance(delta, unscaledDelta, 1));
        }

        // Finishing waits for every part, including one left running from an earlier Go that this
        // chain did not set.
        if (!m_Position.m_Running && !m_LocalPosition.m_Running && !m_LocalRotation.m_Running && !m_LocalScale.m_Running)
        {
            m_Running = false;
            // The finish method is taken out and the velocity reset before the call, so a finish
            // method that starts a new chain keeps its own settings.
            Action finish = m_FinishMethod;
            m_FinishMethod = null;
            m_PositionVelocity = 1;
            if (finish != null)
            {
                finish();
            }
        }
    }
}
