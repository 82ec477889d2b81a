/*
 * Mirrors a ship's contents when m_Direction is negative. PreSave and PostSave both call the same
 * transform flip. Mirroring x twice and toggling each dragger's flip twice restore the state, so
 * the save happens in unmirrored form. After loading, idle-placed behaviour models get mirrored
 * again. GetDirection gives ShipMoving the sign it uses to place the ship offscreen.
 */
using UnityEngine;

public class ShipDirection : InteractableObject
{
    [SerializeField] protected int m_Direction;

    public override void PreSave()
    {
        if (m_Direction < 0)
        {
            FlipDynamicObjectsTransforms();
        }
    }

    public override void PostSave()
    {
        if (m_Direction < 0)
        {
            FlipDynamicObjectsTransforms();
        }
    }

    protected void FlipDynamicObjectsTransforms()
    {
        RunChilds<DynamicObject>(d =>
        {
            d.Run<DynamicPosition>(dp =>
            {
                // Only positions registered with a hub are mirrored and re-sent as game positions;
                // dragger flips are toggled for every DynamicPosition found.
                if (dp.GetHub() != null)
                {
                    Vector3 local = d.transform.localPosition;
                    local.x = -local.x;
                    d.transform.localPosition = local;
                    dp.SetGamePosition(d.transform.position);
                }
                d.Run<FlipObjectDragger>(dr =>
                {
                    dr.SetFlip(!dr.GetFlip());
                });
            });
        });
    }

    public override void PostLoad()
    {
        if (m_Direction < 0)
        {
            FlipDynamicObjectsPlacements();
        }
    }

    protected void FlipDynamicObjectsPlacements()
    {
        RunChilds<BehaviourModelBase>(d =>
        {
            PlacementModelBase model = d.GetCurModel();
            if (model is StandardIdlePlacementModel m)
            {
                // The model is first moved to its local position so that the mirror acts on that
                // position, then it is re-registered for ordering at the mirrored spot.
                m.MoveToLocalPosition();
                Vector3 local = d.transform.localPosition;
                local.x = -local.x;
                d.transform.localPosition = local;
                m.RegisterToOrdering();
            }
            d.Run<FlipObjectDragger>(dr =>
            {
                dr.SetFlip(!dr.GetFlip());
            });
        });
    }

    public float GetDirection()
    {
        return m_Direction;
    }
}
