/*
 * Body trigger that collects nearby mounts and refuses them while the character is snapped or
 * either hand is holding something. A mount entering its collider joins m_HandTargets only when
 * both sides accept, and entries and removals refresh the character's
 * CharacterTriggerAnimationCenter. Mounting with the body first forces both hand triggers to let
 * go. A silent mount sets the BothHands decision on, and an unmount sets it off.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterTriggerBody : CharacterTrigger
{
    protected HashSet<Mount> m_HandTargets = new HashSet<Mount>();

    public override bool CanMount(Mount mount)
    {
        bool result = base.CanMount(mount);
        if (result)
        {
            if (GetParentCharacter().GetComponent<BehaviourDecisionBase>().Get<SnappedDecisionType>().IsOn())
            {
                return false;
            }
            if (GetParentCharacter().GetComponent<BehaviourDecisionBase>().Get<LeftHandDecisionType>().IsOn())
            {
                return false;
            }
            if (GetParentCharacter().GetComponent<BehaviourDecisionBase>().Get<RightHandDecisionType>().IsOn())
            {
                return false;
            }
        }
        return result;
    }

    public override void ColliderEnters(PhysicsBody p)
    {
        Mount component = p.GetRoot().GetComponent<Mount>();
        // Animation is recalculated for any mount that enters, including one that was rejected.
        if (component)
        {
            if (CanMount(component) && component.CanBeMounted(this))
            {
                m_HandTargets.Add(component);
            }
            RecalcAnimation();
        }
    }

    public override void ColliderExits(PhysicsBody p)
    {
        Mount component = p.GetRoot().GetComponent<Mount>();
        // Animation is refreshed only when a removal actually happened; a mount that is not in the
        // set is ignored.
        if (m_HandTargets.Remove(component))
        {
            RecalcAnimation();
        }
    }

    public override void Mount(Mount mount)
    {
        // The target leaves the candidate set, and both hands are released before the base mount
        // runs.
        m_HandTargets.Remove(mount);
        m_ParentCharacter.Run((CharacterScelet s) =>
        {
            s.m_LeftTrigger.UnMountForcedAll();
            s.m_RightTrigger.UnMountForcedAll();
        });
        base.Mount(mount);
    }

    public override void MountSilent(Mount mount)
    {
        base.MountSilent(mount);
        GetParentCharacter().Run((BehaviourDecisionBase d) =>
        {
            d.Get<BothHandsDecisionType>().SetOn(true);
        });
    }

    public override void UnMount(Mount mount, bool force = false)
    {
        base.UnMount(mount, force);
        GetParentCharacter().Run((BehaviourDecisionBase d) =>
        {
            d.Get<BothHandsDecisionType>().SetOn(false);
        });
    }

    public override void RecalcAnimation()
    {
        m_ParentCharacter.Run((CharacterTriggerAnimationCenter c) =>
        {
            c.Refresh();
        });
    }

    public bool HasTargets()
    {
        return m_HandTargets.Count > 0;
    }
}
