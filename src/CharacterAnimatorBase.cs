/*
 * Wraps an Animator with speed and layer-weight control shared by the character animators. Each
 * weight change is faded by a coroutine per layer, tracked in m_Layers so that a new request for
 * the same layer stops the running fade before another starts. Requests for the Base layer are
 * ignored. The speed is kept in m_Speed and reapplied on enable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Animator base layers:
// 0 - Base
// 1 - Transition for start
// 2 - Left Arm
// 3 - Right Arm
// 4 - Transition for drag
// 5 - Dragging
public class CharacterAnimatorBase : InteractableObject
{
    [SerializeField]
    protected Animator m_Animator;
    protected float m_Speed = 1.0f;
    /// <summary>
    /// Holds at most one running fade per layer; a fade removes its own entry when it finishes.
    /// </summary>
    protected Dictionary<CharacterAnimatorLayer, AnimationLayerEntity> m_Layers = new Dictionary<CharacterAnimatorLayer, AnimationLayerEntity>();

    public void SetDragPower(Vector2 p)
    {
        m_Animator.SetFloat("DragPowerHorizontal", p.x);
        m_Animator.SetFloat("DragPowerVertical", p.y);
    }

    protected void SetSingleLayerWeight(CharacterAnimatorLayer layer, float weight, float speed)
    {
        Array values = Enum.GetValues(typeof(CharacterAnimatorLayer));
        // Indices 1 to count-1 are cast to the layer enum, so layer 0 is untouched; the chosen
        // layer gets the weight and every other layer gets 0.
        for (int i = 1; i < values.Length; ++i)
        {
            SetLayerWeight((CharacterAnimatorLayer) i, i == (int) layer ? weight : 0, speed);
        }
    }

    protected virtual void SetLayerWeight(CharacterAnimatorLayer layer, float weight, float speed)
    {
        if (layer == CharacterAnimatorLayer.Base)
        {
            return;
        }

        AnimationLayerEntity animationLayerEntity;
        m_Layers.TryGetValue(layer, out animationLayerEntity);
        if (animationLayerEntity != null)
        {
            StopCoroutine(animationLayerEntity.m_Coroutine);
            m_Layers.Remove(layer);
        }
        // float.MaxValue means "set instantly"; an inactive component also sets instantly because
        // coroutines cannot be started on an inactive object.
        if (speed == float.MaxValue || !isActiveAndEnabled)
        {
            m_Animator.SetLayerWeight((int) layer, weight);
        }
        else
        {
            // No fade is started when the layer is already at the target weight.
            if (m_Animator.GetLayerWeight((int)layer) != weight)
            {
                animationLayerEntity = new AnimationLayerEntity();
                animationLayerEntity.m_Coroutine = StartCoroutine(MoveToLayerWeight((int)layer, weight, speed));
                m_Layers[layer] = animationLayerEntity;
            }
        }
    }

    protected IEnumerator MoveToLayerWeight(int layer, float weight, float speed)
    {
        float curWeight = m_Animator.GetLayerWeight(layer);
        while (curWeight != weight)
        {
            // Speed is in weight per second, e.g. speed 5 takes a layer from 0 to 1 in 0.2
            // seconds; MoveTowards lands exactly on the target, so the loop ends.
            curWeight = Mathf.MoveTowards(curWeight, weight, Time.deltaTime * speed);
            m_Animator.SetLayerWeight(layer, curWeight);
            yield return null;
        }
        m_Layers.Remove((CharacterAnimatorLayer)layer);
    }

    public void SetSpeed(float s)
    {
        m_Speed = s;
        SetSpeedInternal(m_Speed);
    }

    public override void ResetState()
    {
        base.ResetState();

        // All fades are stopped, so their table entries are dropped as well.
        StopAllCoroutines();
        SetSpeed(1.0f);
        m_Layers.Clear();
    }

    public void RandUpdate()
    {
        // Advances the animator by five seconds in a single step.
        m_Animator.Update(5.0f);
    }

    protected virtual void OnEnable()
    {
        SetSpeedInternal(m_Speed);
    }

    protected void SetSpeedInternal(float s)
    {
        if (m_Animator != null)
        {
            m_Animator.speed = s;
        }
    }
}
