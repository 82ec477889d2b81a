/*
 * Hand trigger for one side of a character. It gathers mount candidates that enter its circle
 * collider and widens the collider while any are present, and it refuses new mounts while that
 * hand's decision is on. Mounting releases the body trigger. A silent mount or an unmount flips
 * the hand sprites and notifies CharacterTriggerAnimationCenter. Init has to run before flipping
 * or colliding, because it finds the sprites and the collider.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CharacterTriggerHand : CharacterTrigger
{
    /// <summary>
    /// Collider radius while no target is near. ColliderEnters adds m_OnTriggerColliderAddRadius on
    /// top, for example 0.1 + 0.07 = 0.17.
    /// </summary>
    [SerializeField]
    protected float m_StardedColliderRadius = 0.1f;
    [SerializeField]
    protected float m_OnTriggerColliderAddRadius = 0.07f;
    [SerializeField]
    protected bool m_RightHand;
    protected HashSet<Mount> m_HandTargets = new HashSet<Mount>();
    /// <summary>
    /// Current flip state; FlipHand only touches the sprites when the requested state differs from
    /// this.
    /// </summary>
    protected bool m_Flipped;
    /// <summary>
    /// Up to two hand sprites found as siblings named H1 and H2, with their starting rotations kept
    /// for flipping.
    /// </summary>
    protected Transform[] m_HandSprite = new Transform[2];
    protected Vector3[] m_HandSpriteRotation = new Vector3[2];
    protected PhysicsSingleCircle m_Collider;

    public override bool CanMount(Mount mount)
    {
        bool retVal = base.CanMount(mount);
        if (retVal)
        {

            if (m_RightHand)
            {
                if (GetParentCharacter().GetComponent<BehaviourDecisionBase>().Get<RightHandDecisionType>().IsOn())
                {
                    return false;
                }
        }
            else
            {
                if (GetParentCharacter().GetComponent<BehaviourDecisionBase>().Get<LeftHandDecisionType>().IsOn())
                {
                    return false;  
                }
            }
        }
        return retVal;
    }

    protected override void Init()
    {
		base.Init();
		for(int i = 0; i < m_HandSprite.Length; i++)
		{
			// A sprite that is not found stays null and is skipped when flipping.
			m_HandSprite[i] = transform.parent.Find("H" + (i + 1).ToString());
			if (m_HandSprite[i] != null)
			{
				m_HandSpriteRotation[i] = m_HandSprite[i].transform.localEulerAngles;
			}
		}
        m_Collider = GetComponent<PhysicsSingleCircle>();
        m_Collider.SetRadius(m_StardedColliderRadius);
    }

    public bool IsRinght()
    {
        return m_RightHand;
    }

    public void FlipHand(bool value)
    {
        if (m_Flipped != value)
        {
			for(int i = 0; i < m_HandSprite.Length; i++)
			{
				if (m_HandSprite[i] != null)
				{
					Vector3 rotVector = m_HandSpriteRotation[i];
					// Flipping sets the x rotation to 180 and unflipping sets it to 0, keeping the
					// stored y and z.
					rotVector.x = value == true ? 180 : 0;
					m_HandSprite[i].localEulerAngles = rotVector;
				}
			}
            m_Flipped = value;
        }
    }

    public override void Mount(Mount mount)
    {
        m_ParentCharacter.Run((CharacterScelet s) =>
        {
            // The null-conditional call skips a missing body trigger reference.
            s.m_BodyTrigger?.UnMountForcedAll();
        });
        base.Mount(mount);
    }

    public override void MountSilent(Mount mount)
    {
        base.MountSilent(mount);
        FlipHand(true);
		m_ParentCharacter.Run((CharacterTriggerAnimationCenter c) => { c.HandsMountMade(true); });
    }

    public override void UnMount(Mount mount, bool force = false)
    {
        base.UnMount(mount, force);
        FlipHand(false);
		m_ParentCharacter.Run((CharacterTriggerAnimationCenter c) => { c.HandsMountMade(false); });
    }

    public override void RecalcAnimation()
    {
        m_ParentCharacter.Run((CharacterTriggerAnimationCenter c) =>
        {
            c.Refresh();
        });
    }

    public override void ColliderEnters(PhysicsBody p)
    {
        Mount mount = p.GetRoot().GetComponent<Mount>();
        if (mount)
        {
            // The Contains check stops a mount that is already present from triggering another
            // animation refresh.
            if (CanMount(mount) && mount.CanBeMounted(this) && !m_HandTargets.Contains(mount))
            {
                m_HandTargets.Add(mount);
                RecalcAnimation();
            }
            // The radius is widened while the set is not empty and restored in ColliderExits once
            // it empties.
            if (m_HandTargets.Count > 0)
            {
                m_Collider.SetRadius(m_OnTriggerColliderAddRadius + m_StardedColliderRadius);
            }
        }
    }

    public override void ColliderExits(PhysicsBody p)
    {
        Mount mount = p.GetRoot().GetComponent<Mount>();
        if (mount)
        {
            if (m_HandTargets.Contains(mount))
            {
                m_HandTargets.Remove(mount);
                RecalcAnimation();
            }
            if (m_HandTargets.Count == 0)
            {
                m_Collider.SetRadius(m_StardedColliderRadius);
            }
        }
    }

    public bool HasTargets()
    {
        return m_HandTargets.Count > 0;
    }

    public override void ResetState()
    {
        // Resetting also unflips the sprites.
        base.ResetState();
        FlipHand(false);
    }

    public bool IsFlipped()
    {
        return m_Flipped;
    }
}
