/*
 * Lets a dragged object snap into a SnapperHolder. On press it starts its Snapper bodies tracking
 * SnapperHolder bodies, opens a simulation zone of radius 2 that follows the pointer, and leaves
 * any holder it sits in. On release it gathers what its own bodies touch, closes the zone and
 * queues a Snap on the nearest holder that accepts it. The holder answers through OnSnapped or
 * OnSnappedSilent, which record it; OnSnapped also places the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Snapper : InteractableObjectWithParameters
{
    /// <summary>
    /// Set on snap; cleared by a release from that same holder or by ResetState. The next press
    /// releases the object from it.
    /// </summary>
    protected SnapperHolder m_SnapperHolderParent;
    /// <summary>
    /// Null except between press and release; ActionStay and ActionUp check it before touching the
    /// broadphase.
    /// </summary>
    protected PhysicsSimulationZone m_SimulationZone;

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        RunChilds<PhysicsBody>((PhysicsBody b) =>
            {
                if (b.GetBodyType() == PhysicsBodyType.Snapper)
                    b.StartCollisionTracking(PhysicsBodyType.SnapperHolder);
            });
        // Makes the broadphase simulate SnapperHolder bodies within 2 units of the press point,
        // where the tracking started above can meet them.
        m_SimulationZone = PhysicsBroadphase.Instance.AddSimulationZone(new PhysicsSimulationZone(mousePosition, 2.0f, PhysicsBodyType.SnapperHolder));

        if (m_SnapperHolderParent != null)
            m_SnapperHolderParent.Release(this);

        base.ActionDown(mousePosition, index);
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        if (m_SimulationZone != null)
        {
            PhysicsBroadphase.Instance.RemoveSimulationZone(m_SimulationZone);
            m_SimulationZone.SetPosition(mousePosition);
            PhysicsBroadphase.Instance.AddSimulationZone(m_SimulationZone);
        }
        base.ActionStay(mousePosition);
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        List<PhysicsBody> collisions = new List<PhysicsBody>();
        RunChilds<PhysicsBody>((PhysicsBody b) =>
            {
                // Only enabled Snapper bodies whose root is this object count, and their tracking
                // stops once their collisions are read.
                if (b.IsEnabled() && b.GetBodyType() == PhysicsBodyType.Snapper && b.GetRoot() == gameObject)
                {
                    collisions.AddRange(PhysicsBroadphase.Instance.GetCollisions(b, PhysicsBodyType.SnapperHolder).ToArray());
                    b.StopCollisionTracking();
                }
            });
        if (m_SimulationZone != null)
        {
            PhysicsBroadphase.Instance.RemoveSimulationZone(m_SimulationZone);
            m_SimulationZone = null;
        }

        if (collisions.Count > 0)
        {
            // Nearest first, by 2D distance from this object to each body: bodies 3 and 1 units
            // away are tried as 1, then 3.
            collisions.Sort((PhysicsBody x1, PhysicsBody x2) =>
                {
                    return Vector2.Distance(transform.position, x1.transform.position).CompareTo(Vector2.Distance(transform.position, x2.transform.position));
                });

            SnapperHolder target = null;
            float zet = 0f;
            foreach (PhysicsBody collision in collisions)
            {
                // Every SnapperHolder under the body's root is asked; the first that CanSnap wins,
                // and the loop stops at the first body that yields one.
                StaticRun<SnapperHolder>(collision.GetRoot().transform, (SnapperHolder sh) =>
                    {
                        if (target == null && sh.CanSnap(this))
                            target = sh;
                    });
                if (target != null)
                {
                    zet = collision.transform.position.z;
                    break;
                }
            }

            if (target != null)
                AddInteraction(this, target, () => target.Snap(this), zet);
        }

        base.ActionUp(mousePosition);
    }

    public virtual bool CanBeSnapped(SnapperHolder sh)
    {
        return true;
    }

    public virtual void OnSnapped(SnapperHolder sh, Transform parent)
    {
        OnSnappedSilent(sh);
        SetPlacementOnSnaped(sh, parent);
    }

    public virtual void OnSnappedSilent(SnapperHolder sh)
    {
        m_SnapperHolderParent = sh;
    }

    /// <summary>
    /// Clears the link only if it points at this holder, so a release from a holder the object
    /// already left keeps the newer link.
    /// </summary>
    public virtual void OnReleased(SnapperHolder sh)
    {
        if (m_SnapperHolderParent == sh)
            m_SnapperHolderParent = null;
    }

    protected virtual void SetPlacementOnSnaped(SnapperHolder snapperHolder, Transform parent)
    {
        // A holder that places the snapper itself returns true, and then no placement model is
        // made.
        if (snapperHolder.SetPlacementOnSnap(this, parent))
            return;

        Vector3 position = snapperHolder.GetSnapPosition(this, snapperHolder.GetSnapTransforms().IndexOf(parent));
        Vector3 rotation = snapperHolder.GetSnapRotation(this);

        Run<BehaviourModelBase>((BehaviourModelBase c) =>
            {
                c.CreatePlacementModel("Snap", string.Empty, new StandardSnapPlacementModelParams(parent, position, rotation, Vector3.one, () =>
                    {
                        PlayEffects(snapperHolder);
                        snapperHolder.PlayEffects(this);
                    }));
            });
    }

    public virtual void PlayEffects(SnapperHolder snapperHolder)
    {
    }

    public SnapperHolder GetSnapperHolder()
    {
        return m_SnapperHolderParent;
    }

    public virtual Vector3 GetPositionOffset(SnapperHolder snapperHolder)
    {
        Vector3 position = Parameters() != null ? Parameters().m_Offset : Vector3.zero;
        string n = snapperHolder.GetSnapperHolderTransformName();
        if (!string.IsNullOrEmpty(n))
        {
            // A child found by the holder's transform name replaces the parameter offset with its
            // negated local position turned by the rotation offset: a child at (0,1,0) with
            // rotation (0,0,90) gives (0,-1,0), turned to (1,0,0).
            Transform tr = transform.Find(n);
            if (tr != null)
            {
                position = -tr.localPosition;
                position = new Quaternion { eulerAngles = GetRotationOffset(snapperHolder) } * position;
            }
        }
        return position;
    }

    public virtual Vector3 GetRotationOffset(SnapperHolder snapperHolder)
    {
        // Parameter rotation, or zero without parameters; a child found by the holder's transform
        // name replaces it with that child's local Euler angles.
        Vector3 rotation = Parameters() != null ? Parameters().m_Rotation : Vector3.zero;
        string n = snapperHolder.GetSnapperHolderTransformName();
        if (!string.IsNullOrEmpty(n))
        {
            Transform tr = transform.Find(n);
            if (tr != null)
                rotation = tr.localRotation.eulerAngles;
        }
        return rotation;
    }

    public DataSnapper Parameters()
    {
        return GetConvertedParameters<DataSnapper>();
    }

    public override void ResetState()
    {
        base.ResetState();
        m_SnapperHolderParent = null;
    }
}
