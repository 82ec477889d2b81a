/*
 * Drops an object along a two-leg arc. It rises from its current spot to an apex, then falls to
 * the gravity landing point, moving through DynamicPosition each frame. At the end it plays the
 * drop sound, tweens scale and idle rotation, unlocks, refreshes physics bodies and switches to
 * "IdleGround". The parent is locked each physics step under a key built from this model's hash
 * and unlocked with the same key when finished.
 */
using UnityEngine;

public class ObjectDropPlacementModelParams : PlacementModelBaseParams
{
    /// <summary>
    /// Position at which the gravity landing spot is looked up.
    /// </summary>
    public Vector3 m_Position;
    /// <summary>
    /// Extra height of the apex above the starting position.
    /// </summary>
    public float m_Height;
}

public class ObjectDropPlacementModel : StandardDynamicPlacementModel
{
    protected Vector3 m_PrevPosition;
    protected Vector3 m_Position;
    protected Vector3 m_Center;
    protected float m_Time;
    protected float m_MaxTime;
    protected float m_CenterTime;

    public override void Construct()
    {
        m_PrevPosition = this.GetTransform().position;

        // The parameters must be ObjectDropPlacementModelParams.
        var pars = (ObjectDropPlacementModelParams)m_Parameters;

        // The object is moved to the requested position only for the landing query and is moved
        // back right after.
        this.GetTransform().position = pars.m_Position;

        var dynObj = this.GetTransform().GetComponent<DynamicObject>();
        var gravityPos = GravityManager.Instance.GetGravityFallPosition(this, dynObj.GetMask());

        this.GetTransform().position = m_PrevPosition;

        m_Position = gravityPos.Position;

        // The apex sits between start and landing in proportion to the height. For example, start
        // (0,0), landing (4,-2) and height 2 give length 4, weight 0.5 and apex (2,2).
        var length = pars.m_Height + Mathf.Abs(m_PrevPosition.y - m_Position.y);
        var hig = pars.m_Height / length;
        m_Center = hig * m_Position + (1f - hig) * m_PrevPosition;
        m_Center.y = m_PrevPosition.y + pars.m_Height;

        // Each leg takes its planar length divided by 6; in the example that is about 0.47 s up
        // and 0.75 s down, 1.22 s in all.
        var t1 = Vector2.Distance(m_PrevPosition, m_Center) / 6f;
        var t2 = Vector2.Distance(m_Position, m_Center) / 6f;

        m_CenterTime = t1;
        m_MaxTime = t1 + t2;

        this.GetTransform().parent = gravityPos.Parent;

        TweenAdaptive
            .Begin(this.GetTransform())
            .Stop()
            .LocalScale(Vector3.one, 0.15f, true)
            .Go();

        // Depth is set to the landing z before the flight starts.
        this.GetTransform().position = this.GetTransform().position.SetZ(m_Position.z);

        // Registered here and unregistered in Destruct.
        m_Parent.GetComponent<DynamicPosition>().RegisterToOrdering();

        SetProcessing(true);
    }

    public override void FixedUpdate()
    {
        // The lock is renewed every physics step; Finalization removes it with the same hash-based
        // key.
        m_Parent.LockBySession("Gravity_" + this.GetHashCode());
    }

    public override void Update()
    {
        // Time is clamped, so the last frame lands exactly on m_Position.
        m_Time = Mathf.Clamp(m_Time + Time.deltaTime, 0f, m_MaxTime);

        Vector3 pos;

        if (m_Time < m_CenterTime)
        {
            var factor = m_Time / m_CenterTime;

            pos = (1f - factor) * m_PrevPosition + factor * m_Center;

            // Sine easing slows the rise toward the apex while x and z move linearly.
            var newFactor = Mathf.Sin(Mathf.Deg2Rad * factor * 90f);

            pos.y = (1f - newFactor) * m_PrevPosition.y + newFactor * m_Center.y;
        }
        else
        {
            // The factor runs from 1 at the apex to 0 at landing, so the fall speeds up as it
            // nears the ground.
            var factor = 1f - (m_Time - m_CenterTime) / (m_MaxTime - m_CenterTime);

            pos = (1f - factor) * m_Position + factor * m_Center;

            var newFactor = Mathf.Sin(Mathf.Deg2Rad * factor * 90f);

            pos.y = (1f - newFactor) * m_Position.y + newFactor * m_Center.y;
        }

        m_Parent.GetComponent<DynamicPosition>().SetGamePosition(pos);

        // Processing stops before the landing tweens, so Update does not run again.
        if (m_Time >= m_MaxTime)
        {
            SetProcessing(false);
            FallFinished();
        }
    }

    protected void FallFinished()
    {
        this.Run<DynamicObject>(c => {
            c.DropSound();
        });
        TweenAdaptive
            .Begin(this.GetTransform())
            .Stop()
            .LocalScale(Vector3.one, 0.15f, true)
            .LocalRotation(this.GetTransform().GetComponent<DynamicObject>().GetIdleRotation(), 0.15f)
            .FinishMethod(AllTweensFinished)
            .Go();
    }

    protected override void AllTweensFinished()
    {
        this.Finalization();
    }

    protected void Finalization()
    {
        m_Parent.UnLockBySession("Gravity_" + this.GetHashCode());
        this.RunChilds<PhysicsBody>(c => {
            c.Refresh();
        });
        m_Parent.CreatePlacementModel("IdleGround", string.Empty);
    }

    public override void InstantFinalization()
    {
        TweenAdaptive.Begin(this.GetTransform()).Stop();

        var dyn = this.GetTransform().GetComponent<DynamicObject>();
        m_Parent.GetComponent<DynamicPosition>().SetGamePosition(m_Position);
        this.GetTransform().localEulerAngles = dyn.GetIdleRotation();
        this.GetTransform().localScale = Vector3.one;

        this.Finalization();

        // Finalization has already switched to the next model, which is also finished instantly so
        // the whole chain completes in one call.
        var curModel = m_Parent.GetCurModel();
        if (curModel != null)
        {
            curModel.InstantFinalization();
        }
    }

    public override void Destruct()
    {
        base.Destruct();

        m_Parent.GetComponent<DynamicPosition>().UnregisterFromOrdering();

        SetProcessing(false);
    }
}
