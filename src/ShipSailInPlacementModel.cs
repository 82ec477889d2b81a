/*
 * Placement model that brings the ship back to its initial x. The starting speed is taken from the
 * parent's inertia, clamped to ±0.05. A fast start first snaps a ship that is away to its out
 * point. Each frame the step is velocity times the remaining distance capped at 1, so the ship
 * eases in over the last unit. The velocity turns toward home at 0.1 per second. Within 0.02 of
 * home the model finalizes. It clears inertia, releases the "SailIn" session lock and hands the
 * parent back to its default model.
 */
using UnityEngine;

public class ShipSailInPlacementModelParams:PlacementModelBaseParams
{
    public bool Fast;

    public ShipSailInPlacementModelParams(bool fast)
    {
        Fast = fast;
    }
}

public class ShipSailInPlacementModel : StandardStaticPlacementModelBase
{
    protected float m_Velocity;
    
    protected Vector3 m_Position;

    public override void Construct()
    {
        base.Construct();
        if (m_Parameters != null && ((ShipSailInPlacementModelParams)m_Parameters).Fast)
        {
            ShipDynamicBehaviourModel mov = (ShipDynamicBehaviourModel)m_Parent;
            if (Vector3.Distance(mov.GetInitialPosition(), GetTransform().position) > 0.05f)
            {
                GetTransform().position = mov.GetInitialPosition() + new Vector3(mov.IsRightDirection() ? mov.GetOutDistance() : -mov.GetOutDistance(), 0, 0);
            }
        }
        m_Position = GetTransform().position;

        ShipDynamicBehaviourModel fs = (ShipDynamicBehaviourModel)m_Parent;
        m_Velocity = fs.GetInertion();
        // Clamping the inherited inertia keeps a hard flick from launching the ship faster than
        // 0.05 per frame.
        m_Velocity = Mathf.Clamp(m_Velocity, -0.05f, 0.05f);
        m_Parent.LockBySession("SailIn");

        SetProcessing(true);
    }

    public override void Update()
    {
        ShipDynamicBehaviourModel mov = (ShipDynamicBehaviourModel)m_Parent;
        float dif = mov.GetInitialPosition().x - m_Position.x;
        float difAbs = Mathf.Abs(dif);

        RunChilds<ShipMoving>(m => m.Sailing(difAbs));
        if (difAbs > 0.02f)
        {
            const float maxv = 1;
            float k = Mathf.Clamp(difAbs, 0, maxv);
            dif = Mathf.Clamp(dif, -0.05f, 0.05f);
            // The step is applied once per Update and is not multiplied by Time.deltaTime.
            // Example: at x 2 with initial x 0 and velocity 0, the first step is 0. The velocity
            // reaches -0.05 after 0.5 s, and from then on each frame moves the ship 0.05 until it
            // is within a unit of home.
            float d = k * m_Velocity;
            mov.SetInertion(d);
            // Clamping dif to ±0.05 makes it the target speed, signed toward home.
            m_Velocity = Mathf.MoveTowards(m_Velocity, dif, 0.1f * Time.deltaTime);

            m_Position.x += d;
            GetTransform().position = m_Position;
            RunChilds<PhysicsBody>(b => b.Refresh());
        }
        else
        {
            Finalization();
        }
    }

    protected void Finalization()
    {
        ((ShipDynamicBehaviourModel)m_Parent).SetInertion(0);
        m_Parent.UnLockForced();
        // Empty keys switch the parent to its default placement model, which ends this one.
        m_Parent.CreatePlacementModel(string.Empty, string.Empty);
        m_Parent.UnLockBySession("SailIn");
        RunChilds<MovingColliderRefresh>(m => m.Refresh());
    }

    public override void InstantFinalization()
    {
        ShipDynamicBehaviourModel mov = (ShipDynamicBehaviourModel)m_Parent;
        GetTransform().position = mov.GetInitialPosition();
        Finalization();
    }

    public override void Destruct()
    {
        base.Destruct();
        SetProcessing(false);
    }
}
