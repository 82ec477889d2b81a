/*
 * While the tool is pressed, drives a repeated striking motion against targets that carry a T
 * component. A touching body whose root has an available T is added to m_Target and starts the
 * rotor swing. The swing's finish calls Hit, which strikes the first target and swings back, and
 * Back's finish calls Hit again, so the two alternate. While the tool is held, the offset
 * transform follows the first target. Losing the last target by exit, unavailability or release
 * clears the list and eases the rotor and offset back to zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class UniversalHitTool<T> : InteractableObject where T: UniversalToolHitTarget
{
	[SerializeField]
	protected Transform m_OffsetTransform;

	[SerializeField]
	protected Transform m_RotorTransform;

	[SerializeField]
	protected Vector3 m_Offset;

	[SerializeField]
	protected Transform m_HitPosition;

    /// <summary>
    /// Holds the root transforms of the current targets, and the first entry is the one followed
    /// and struck. The same root can be added more than once, and Remove drops only one occurrence.
    /// </summary>
    protected List<Transform> m_Target = new List<Transform>();

    public override void ActionStay(Vector3 mousePosition)
    {
        base.ActionStay(mousePosition);

        CleanTargets();

        if (m_Target.Count > 0)
        {
            // The world-space difference from this object to the target plus m_Offset, flattened
            // to z 0, is used as the offset transform's local position.
            Vector3 p = m_Target[0].transform.position + m_Offset - transform.position;
            p.z = 0;
            TweenAdaptive.Begin(m_OffsetTransform.gameObject).Stop().LocalPosition(p, 0.1f).Go();
        }
    }

	public override void ActionUp(Vector3 mousePosition)
	{
        base.ActionUp(mousePosition);

        CleanTargets();

        if (m_Target.Count > 0)
        {
            StopAction(false);
		}
	}

	public override void ColliderEnters(PhysicsBody p)
	{
        if (m_Pressed)
        {
            Transform t = p.GetRoot().transform;
            var c = t.GetComponent<T>();
            if (c != null && c.IsAvailable())
            {
                m_Target.Add(t);
                TweenAdaptive.Begin(m_RotorTransform).Stop().LocalRotation(new Vector3(0, 0, -90), 0.05f).FinishMethod(Hit).Go();
            }
        }
	}

	protected void CleanTargets()
    {
        // Walks backwards so that RemoveAt does not skip the element after each removal. Destroyed
        // targets compare equal to null through Unity's object check. The removal that empties the
        // list also stops the action.
        for (int i = m_Target.Count - 1; i >= 0; i--)
        {
            if (m_Target[i] == null || !m_Target[i].GetComponent<T>().IsAvailable())
            {
                m_Target.RemoveAt(i);
				if (m_Target.Count == 0)
				{
					StopAction(false);
				}
			}
		}
    }

	protected virtual void Hit()
	{
		TweenAdaptive.Begin(m_RotorTransform).Stop().LocalRotation(new Vector3(0, 0, 0), 0.5f).FinishMethod(Back).Go();

        CleanTargets();

        if (m_Target.Count > 0)
        {
            // The first target that survives the clean-up is hit at the tool's hit point.
            m_Target[0].GetComponent<T>().Hit(m_HitPosition.position);
		}
	}

	protected virtual void Back()
	{
		TweenAdaptive.Begin(m_RotorTransform).Stop().LocalRotation(new Vector3(0, 0, -90), 0.2f).FinishMethod(Hit).Go();
	}

	public override void ColliderExits(PhysicsBody p)
	{
        Transform t = p.GetRoot().transform;
        if (m_Target.Remove(t) && m_Target.Count == 0)
        {
            StopAction(false);
        }
    }

    public override void ResetState()
    {
        base.ResetState();
        if (m_Target.Count > 0)
        {
            StopAction(true);
		}
    }

    /// <summary>
    /// A silent stop snaps the rotor and offset to zero, while a normal stop tweens them. The rotor
    /// tween here has no finish method, so it does not start another Hit.
    /// </summary>
    protected void StopAction(bool silent)
    {
        m_Target.Clear();
		if (silent)
        {
            m_RotorTransform.localEulerAngles = Vector3.zero;
		}
		else
		{
			TweenAdaptive.Begin(m_RotorTransform).Stop().LocalRotation(new Vector3(0, 0, 0), 0.7f).Go();
		}

		if (silent)
		{
			m_OffsetTransform.localPosition = Vector3.zero;
		}
		else
		{
			TweenAdaptive.Begin(m_OffsetTransform.gameObject).LocalPosition(new Vector3(0, 0, 0), 0.2f).Go();
		}
        StopAllCoroutines();
	}
}
