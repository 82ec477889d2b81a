/*
 * Base for decision types owned by a BehaviourDecisionBase. It stores the parent set by Add,
 * supplies empty reset and string-state hooks, and lets subclasses refresh the action animation of
 * the parent's current behaviour model.
 */
using UnityEngine;

public class DecisionTypeBase
{
    protected BehaviourDecisionBase m_Parent;

    public virtual void SetParent(BehaviourDecisionBase p)
    {
        m_Parent = p;
    }

    public virtual void ResetState()
    {
    }

    protected void RefreshAnimation()
    {
        m_Parent.Run<BehaviourModelBase>(b =>
        {
            if (b.GetCurModel() != null)
            {
                b.GetCurModel().RefreshActionAnimation();
            }
        });
    }

    public virtual string GetState()
    {
        // An empty string means nothing to save; the parent then leaves this type out of the save
        // data.
        return string.Empty;
    }

    public virtual void ApplyState(string data)
    {
    }
}
