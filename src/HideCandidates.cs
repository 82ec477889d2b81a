/*
 * Switches a group of transforms and 2D colliders between hide states. NoVisual hands each
 * transform to HiddenObjects, and the other states take it back. Physics bodies and the listed
 * colliders are enabled only in Normal. The save, load and reset hooks force Normal, and PostSave
 * returns to the state that was held before the save.
 */
using System.Collections.Generic;
using UnityEngine;

public class HideCandidates : InteractableObject
{
    [SerializeField]
    protected List<Transform> Transforms;
    [SerializeField]
    protected List<Collider2D> m_Colliders;

    protected HideState m_State;
    protected HideState m_PrevState;

    public void SetState(HideState s)
    {
        // Requesting the current state again does nothing, so the HiddenObjects calls and collider
        // toggles run only on an actual change.
        if (m_State != s)
        {
            foreach (var t in Transforms)
            {
                switch (s)
                {
                    case HideState.Normal:
                    case HideState.NoInteraction:
                    case HideState.NoPhysics:
                        {
                            HiddenObjects.Instance.RemoveTransform(t);
                        }
                        break;
                    case HideState.NoVisual:
                        {
                            HiddenObjects.Instance.AddTransform(t);
                        }
                        break;
                }
                StaticRunChilds<PhysicsBody>(t, b =>
                {
                    // NoInteraction and NoPhysics also turn these bodies off, even though the
                    // transforms stay in place.
                    b.EnableBy(s == HideState.Normal, GetHashCode().ToString());
                });
            }

            foreach (var c in m_Colliders)
            {
                c.enabled = s == HideState.Normal;
            }

            m_State = s;
        }
    }
    public HideState GetHideState()
    {
        return m_State;
    }
    
    public override void PreSave()
    {
        // The current state is remembered so that PostSave can restore it after the save has seen
        // everything in Normal.
        m_PrevState = m_State;
        SetState(HideState.Normal);
    }
    public override void PostSave()
    {
        SetState(m_PrevState);
    }
    public override void PreLoad()
    {
        SetState(HideState.Normal);
    }
    public override void ResetState()
    {
        SetState(HideState.Normal);
    }
}
