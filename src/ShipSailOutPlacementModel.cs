/*
 * Placement model that carries the ship out to m_OutDistance from its initial x along its
 * direction. The velocity starts from the parent's inertia clamped to ±0.05. It moves toward ±0.05
 * at 0.05 per second, and each frame moves the ship by 60 × velocity × deltaTime. At full speed
 * that is 3 units per second. Once the ship has been sailing for 1.7 s, OnShip is called once on
 * the game-play state. Reaching the out distance calls SelectIsland and finalizes. It shares the
 * "SailIn" session lock key with the sail-in model.
 */
using UnityEngine;

public class ShipSailOutPlacementModel : StandardStaticPlacementModelBase
{
    protected float m_Velocity;
    protected bool m_TimeCheck = true;
    protected float m_Time = 1.7f;
    protected Vector3 m_Position;

    public override void Construct()
    {
        base.Construct();
        m_Position = GetTransform().position;
        ShipDynamicBehaviourModel fs = (ShipDynamicBehaviourModel)m_Parent;
        m_Velocity = fs.GetInertion();
        m_Velocity = Mathf.Clamp(m_Velocity, -0.05f, 0.05f);
        m_Parent.LockBySession("SailIn");

        SetProcessing(true);
    }

    public override void Update()
    {
        // The timer runs only until it first expires; m_TimeCheck then stays false for this model
        // instance.
        if (m_TimeCheck)
        {
            m_Time -= Time.deltaTime;
            if (m_Time <= 0)
            {
                m_TimeCheck = false;
                GameStateBase state = StateManager.Instance.GetState();
                if (state is GamePlayState s)
                {
                    s.OnShip();
                }
            }
        }
        ShipDynamicBehaviourModel mov = (ShipDynamicBehaviourModel)m_Parent;

        float difAbs = Mathf.Abs(m_Position.x - mov.GetInitialPosition().x);
        RunChilds<ShipMoving>(m => m.Sailing(difAbs));
        if (difAbs < mov.GetOutDistance())
        {
            const float speed = 60;
            const float maxv = 0.05f;
            const float accel = 0.05f;
            float d = speed * m_Velocity * Time.deltaTime;
            // An inherited inertia pointing back toward home is turned around gradually. Starting
            // from -0.05, it takes 2 s to reach +0.05 for a right-going ship.
            m_Velocity = Mathf.MoveTowards(m_Velocity, mov.IsRightDirection() ? maxv : -maxv, accel * Time.deltaTime);
            mov.SetInertion(d);

            m_Position.x += d;
            GetTransform().position = m_Position;
            RunChilds<PhysicsBody>(b => b.Refresh());
        }
        else
        {
            RunChilds<ShipMoving>(m => m.SelectIsland());
            Finalization();
        }
    }

    protected void Finalization()
    {
        ((ShipDynamicBehaviourModel)m_Parent).SetInertion(0);
        m_Parent.UnLockForced();
        m_Parent.CreatePlacementModel(string.Empty, string.Empty);
        m_Parent.UnLockBySession("SailIn");
        RunChilds<MovingColliderRefresh>(m => m.Refresh());
    }

    public override void InstantFinalization()
    {
        Debug.Log("sail out instant finalization");
        ShipDynamicBehaviourModel mov = (ShipDynamicBehaviourModel)m_Parent;
        // Instant completion places the ship at the same out point that the fast sail-in uses as
        // its starting point.
        GetTransform().position = mov.GetInitialPosition() + new Vector3(mov.IsRightDirection() ? mov.GetOutDistance() : -mov.GetOutDistance(), 0, 0);
        Finalization();
    }

    public override void Destruct()
    {
        base.Destruct();
        SetProcessing(false);
    }
}
