/*
 * Drives the animator's Dragging layer for a character. MoveToLayerWeight, run as a coroutine,
 * fades the layer's weight. ProcessDragging, called while the character is dragged, turns the
 * frame's movement into smoothed DragPowerHorizontal and DragPowerVertical values. Both share
 * m_LastPosition.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Drag look of a character: the animator's dragging layer fades in while it is held, and the
/// drag power parameters follow how fast it is moved.
/// </summary>
public class CharacterDragging
{
    protected CharacterBase m_Character;
    protected Vector3 m_LastPosition;
    protected Vector2 m_DragPower;

    public CharacterDragging(CharacterBase character)
    {
        m_Character = character;
        // Starting from the current position keeps the first ProcessDragging call from seeing a
        // jump.
        m_LastPosition = character.transform.position;
    }

    protected Animator GetAnimator()
    {
        return m_Character.GetComponentInChildren<Animator>();
    }

    public IEnumerator MoveToLayerWeight(float weight)
    {
        Animator animator = GetAnimator();
        int layer = (int)CharacterAnimatorLayer.Dragging;
        if (animator == null || animator.layerCount <= layer)
            yield break;

        // The position is taken again here, so movement made before the fade does not count as a
        // first-frame jump.
        m_LastPosition = m_Character.transform.position;
        float current = animator.GetLayerWeight(layer);
        while (current != weight)
        {
            // The weight changes by 5 per second, so a fade from 0 to 1 takes 0.2 seconds.
            // MoveTowards ends exactly on the target, so the loop stops.
            current = Mathf.MoveTowards(current, weight, Time.deltaTime * 5.0f);
            animator.SetLayerWeight(layer, current);
            yield return null;
        }
    }

    public void ProcessDragging()
    {
        Vector3 position = m_Character.transform.position;
        // Casting to Vector2 drops z, so only movement in the plane counts.
        Vector2 move = position - m_LastPosition;
        m_LastPosition = position;

        // Speed times 0.1, capped at length 1. For example, 5 units per second gives 0.5, and 10
        // or more gives 1. A frame with zero deltaTime gives zero.
        Vector2 power = Time.deltaTime > 0f ? Vector2.ClampMagnitude(move / Time.deltaTime * 0.1f, 1.0f) : Vector2.zero;
        // The value moves toward the target by at most 3 per second, so a jump from 0 to 1 is
        // smoothed over about a third of a second.
        m_DragPower = Vector2.MoveTowards(m_DragPower, power, 3.0f * Time.deltaTime);

        Animator animator = GetAnimator();
        if (animator != null)
        {
            animator.SetFloat("DragPowerHorizontal", m_DragPower.x);
            animator.SetFloat("DragPowerVertical", m_DragPower.y);
        }
    }
}
