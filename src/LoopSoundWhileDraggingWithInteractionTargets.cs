/*
 * Tracks components of type T on bodies that touch this draggable object while it is pressed, and
 * gives each one a budget that drag distance uses up. The looping sound stays on while any are
 * tracked. Entering bodies register their root's T components, leaving ones drop them, Drag spends
 * the budget, and ResetState empties the map. Subclasses hook the update, the finish check and the
 * removal.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoopSoundWhileDraggingWithInteractionTargets<T> : LoopSoundWhileDragging where T : Component
{
    override public void ColliderEnters(PhysicsBody p)
    {
        // Each target gets a budget of 7 units of drag distance.
        ColliderEntersBase(p, 7f);
    }

    override public void ColliderExits(PhysicsBody p)
    {
        ColliderExitsBase(p);
    }

    protected void ColliderEntersBase(PhysicsBody p, float time)
    {
        if (m_Pressed)
        {
            StaticRun(p.GetRoot().transform, (T w) =>
            {
                // Re-entering overwrites the entry, which restores the full budget.
                m_Target[w] = new InteractionTimeEntity { m_Time = time };
            });

            SetSoundEnable(m_Target.Count > 0);
        }
    }

    protected void ColliderExitsBase(PhysicsBody p)
    {
        StaticRun(p.GetRoot().transform, (T w) =>
        {
            if (m_Target.ContainsKey(w))
            {
                InteractionRemoved(w);
                m_Target.Remove(w);
            }
        });

        SetSoundEnable(m_Target.Count > 0);
    }

	protected virtual void InteractionRemoved(T o)
	{
	}

	protected virtual void InteractionUpdate(T o, InteractionTimeEntity e, float val)
	{
		e.m_Time -= val;
	}

	/// <summary>
	/// Returning true ends an interaction as soon as its budget reaches zero.
	/// </summary>
	protected virtual bool InteractionMustBeFinished(T o, InteractionTimeEntity e)
	{
		return true;
	}

	protected override void Drag(Vector3 distance)
    {
        base.Drag(distance);

        if (m_Target.Count > 0)
        {
            float val = distance.magnitude;
            // Only the first key is updated per Drag call. The break right after also keeps the
            // loop from advancing after a Remove, which would invalidate the enumerator. For
            // example, a budget of 7 with moves of 0.5 finishes after 14 calls.
            foreach (T w in m_Target.Keys)
            {
                InteractionTimeEntity e = m_Target[w];
                InteractionUpdate(w, e, val);
                if (e.m_Time <= 0f && InteractionMustBeFinished(w, e))
                {
                    InteractionRemoved(w);
                    m_Target.Remove(w);
                }
                break;
            }
        }
    }

    public override void ResetState()
    {
        base.ResetState();
        m_Target.Clear();
    }

    protected Dictionary<T, InteractionTimeEntity> m_Target = new Dictionary<T, InteractionTimeEntity>();
}
