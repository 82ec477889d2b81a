/*
 * Models a container holding an integer liquid level, 1000 points per unit of m_MaxValue, plus a
 * colour, and pours into other containers touching its physics body. ColliderEnters and
 * ColliderExits maintain m_Targets; RefreshPouring picks the closest target MustGiveLiquid allows
 * and arms a delay; FixedUpdate counts it down, calls StartPour, then moves liquid every step
 * through ColliderStays until the target is full, this one is empty or contact ends. EndPour
 * notifies the target, pauses the loop sound and unrotates. Level and colour are saved as micro
 * save data.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saved level in points, and colour packed into a uint by ColorConverter.
/// </summary>
public class LiquidContainerMicroSaveData : StateMicroSaveData
{
    public int ValueI;
    public uint Color;
}

public class LiquidContainer : InteractableObject
{
    [SerializeField]
    protected Color m_LiquidColor;
    [SerializeField]
    protected DataLiquidContainer m_ParameterObject;
    [SerializeField]
    protected PhysicsBody m_PhysicsBody;
    [SerializeField]
    protected float m_WaitTimeBeforePouring = 0.5f;
    [SerializeField]
    protected Transform m_CenterTransform;
    [SerializeField]
    protected Transform m_RotatorTransform;

    /// <summary>
    /// Bodies of other containers currently touching this one, scanned by GetClosestTarget.
    /// </summary>
    protected List<PhysicsBody> m_Targets = new List<PhysicsBody>();
    protected AudioElement m_Audio;
    /// <summary>
    /// Container being poured into or waiting out the delay; null when idle.
    /// </summary>
    protected LiquidContainer m_CurrentTarget;
    /// <summary>
    /// Level in points, kept within 0 and the rounded capacity by ChangeLiquidLevel.
    /// </summary>
    protected int m_LiquidValue;
    /// <summary>
    /// Seconds left before liquid starts to move; set by PrestartPouring.
    /// </summary>
    protected float m_WaitTime;

    protected override void Init()
    {
        Run<BehaviourModelBase>(b =>
        {
            // Dragging uses the liquid placement model, whose rotation and flip
            // RotateOrFlipContainer later drives.
            b.Add("InputDown", typeof(StandardLiquidDraggingPlacementModel));
        }
        );
        // Only containers that can give to some type get the water loop sound; StartPour and
        // EndPour unpause and pause it.
        if (Parameters().m_CanGiveTo.Count > 0)
        {
            m_Audio = SoundManager.Instance.CreateAudioLoop(CastleSounds.WaterLoop, transform, true, new PauseStopTime(0.3f));
        }
    }

    public virtual DataLiquidContainer Parameters()
    {
        return m_ParameterObject;
    }

    public void SetParameters(DataLiquidContainer data)
    {
        m_ParameterObject = data;
    }

    public Color GetColor()
    {
        return m_LiquidColor;
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        // Pressing can make MustGiveLiquid pass, so the candidates are scanned again.
        RefreshPouring();
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);

        // Releasing ends any running or pending pour.
        if (m_CurrentTarget != null)
        {
            EndPour();
        }
    }

    /// <summary>
    /// Adds delta points clipped to the free room or the contents and returns the amount actually
    /// applied. Example with capacity 1000 and level 900: delta 300 becomes 100, the level becomes
    /// 1000 and 100 is returned. Colour mixes in only when liquid was added or ignoreDeltaForColor
    /// is set.
    /// </summary>
    public virtual int ChangeLiquidLevel(int delta, LiquidContainer source, Color color = default, bool ignoreDeltaForColor = false)
    {
        if (delta == 0)
        {
            return 0;
        }

        // Capacity in points, rounded to nearest: m_MaxValue 0.25 gives 250.
        int maxValue = (int)(Parameters().m_MaxValue*1000 + 0.5f);

        if (delta > 0 && m_LiquidValue + delta > maxValue)
        {
            delta = maxValue - m_LiquidValue;
        }

        if (delta < 0 && m_LiquidValue + delta < 0)
        {
            delta = -m_LiquidValue;
        }

        m_LiquidValue = Mathf.Clamp(m_LiquidValue + delta, 0, maxValue);

        // default(Color) means no colour is given; a container left empty takes the new colour
        // outright.
        if (color != default(Color) && (delta > 0 || ignoreDeltaForColor))
        {
            if (m_LiquidValue == 0)
            {
                m_LiquidColor = color;
            }
            else if (ignoreDeltaForColor)
            {
                // The weight is the share of new liquid in the level, e.g. 100 added to reach 400
                // mixes 0.25; a full container with ignoreDeltaForColor mixes a fixed 0.02.
                m_LiquidColor = Color.Lerp(m_LiquidColor, color, m_LiquidValue >= Parameters().m_MaxValue * 1000? 0.02f : (float)delta / m_LiquidValue);
            }
            else
            {
                m_LiquidColor = Color.Lerp(m_LiquidColor, color, (float)delta / m_LiquidValue);
            }
        }

        return delta;
    }

    /// <summary>
    /// Arms a pour: the target is chosen, but liquid moves only after m_WaitTimeBeforePouring.
    /// </summary>
    protected void PrestartPouring(LiquidContainer slave)
    {
        m_CurrentTarget = slave;
        m_WaitTime = m_WaitTimeBeforePouring;
    }

    /// <summary>
    /// Called by FixedUpdate once the delay expires; tells the target, unpauses the loop sound and
    /// turns toward the target.
    /// </summary>
    public virtual void StartPour(LiquidContainer slave)
    {
        slave.StartToBePoured(this);
        if(m_Audio != null)
            m_Audio.Pause(false);

        RotateOrFlipContainer();
    }

    protected void RotateOrFlipContainer()
    {
        if (Parameters().m_RotateToTarget || Parameters().m_FlipToTarget)
        {
            Run<BehaviourModelBase>(b =>
            {
                if (b.GetCurModel() is StandardLiquidDraggingPlacementModel model)
                {
                    int dir = 1;
                    // A target to the right gives dir -1, one to the left or at the same x gives
                    // 1.
                    if (m_CurrentTarget.m_CenterTransform.position.x - m_CenterTransform.position.x > 0)
                    {
                        dir = -1;
                    }

                    DirectionChange(dir);

                    model.SetRotationFlipDirection(Parameters().m_RotateToTarget ? dir : 0, Parameters().m_FlipToTarget ? dir : 0, m_RotatorTransform.gameObject);
                }
            });
        }
    }

    protected virtual void DirectionChange(int dir)
    {

    }

    protected void UnrotateContainer()
    {
        if (Parameters().m_RotateToTarget || Parameters().m_FlipToTarget)
        {
            Run<BehaviourModelBase>(b =>
            {
                if (b.GetCurModel() is StandardLiquidDraggingPlacementModel model)
                {
                    model.SetRotationFlipDirection(0, 0, m_RotatorTransform.gameObject);
                }
            });
        }
    }

    public virtual void StartToBePoured(LiquidContainer master)
    {
    }

    /// <summary>
    /// With no target only the sound and rotation are reset; clearing m_CurrentTarget stops
    /// FixedUpdate from transferring.
    /// </summary>
    public virtual void EndPour()
    {
        if (m_Audio != null)
            m_Audio.Pause(true);

        if (m_CurrentTarget != null)
        {
            m_CurrentTarget.EndToBePoured(this);
        }

        UnrotateContainer();

        m_CurrentTarget = null;
    }

    public virtual void EndToBePoured(LiquidContainer master)
    {
    }

    protected void FixedUpdate()
    {
        // A busy target holds everything, including the countdown.
        if (m_CurrentTarget != null && !m_CurrentTarget.IsBusy())
        {
            // Counts the delay down, e.g. 0.5 s at 0.02 s per step takes 25 steps, then starts the
            // pour; later steps transfer liquid.
            if (m_WaitTime > 0)
            {
                m_WaitTime -= Time.fixedDeltaTime;
                if (m_WaitTime <= 0)
                {
                    StartPour(m_CurrentTarget);
                }
            }
            else
            {
                ColliderStays();
            }
        }
        else if(m_Pressed && m_CurrentTarget == null)
        {
            RefreshPouring();
        }
    }

    public override void ColliderEnters(PhysicsBody p)
    {
        // For a LiquidContainer reached from the body's root, the body is stored, the subclass
        // hook is told and targets are rescanned.
        StaticRun(p.GetRoot().transform, (LiquidContainer liquid) =>
        {
            m_Targets.Add(p);
            AddedAsTarget(liquid);

            RefreshPouring();
        }
        );
    }

    protected virtual void AddedAsTarget(LiquidContainer lq)
    {

    }

    protected virtual bool IsBusy()
    {
        return false;
    }

    protected virtual void ColliderStays()
    {
        // Moves up to 1000 times fixedDeltaTime points per step: removes them here, offers them to
        // the target and puts back what it refused. Example: a 0.02 s step asks 20 points; if the
        // target accepts only 5, 15 return here.
        int taken = -ChangeLiquidLevel(-(int)(1000 * Time.fixedDeltaTime), m_CurrentTarget);
        int res = m_CurrentTarget.ChangeLiquidLevel(taken, this, m_LiquidColor);
        ChangeLiquidLevel(taken - res, m_CurrentTarget);
        RotateOrFlipContainer();

        // Stops at a full target or an empty source, then looks for another target.
        if(m_CurrentTarget.GetLiquidFillRate() == 100 || GetLiquidFillRate() == 0)
        {
            EndPour();
            RefreshPouring();
        }
    }

    public override void ColliderExits(PhysicsBody p)
    {
        // Removal and pour end happen only when the leaving body's root holds a LiquidContainer;
        // losing the current target makes it seek another.
        LiquidContainer liquid = p.GetRoot().GetComponent<LiquidContainer>();
        if (liquid != null)
        {
            m_Targets.Remove(p);

            if (m_CurrentTarget == liquid)
            {
                EndPour();
                RefreshPouring();
            }
        }
    }

    private void RefreshPouring()
    {
        LiquidContainer closest = GetClosestTarget();

        if (closest != null)
        {
            PrestartPouring(closest);
        }
    }

    /// <summary>
    /// Nearest by 2D distance between bounding positions among targets MustGiveLiquid accepts and
    /// that are not busy; null when none qualify.
    /// </summary>
    protected virtual LiquidContainer GetClosestTarget()
    {
        float dist = float.MaxValue;
        LiquidContainer res = null;

        for (int i = 0; i < m_Targets.Count; i++)
        {
            float curDist = Vector2.Distance(m_PhysicsBody.GetBoundingPosition(), m_Targets[i].GetBoundingPosition());
            if (curDist < dist)
            {
                LiquidContainer bufLiquid = m_Targets[i].GetRoot().GetComponent<LiquidContainer>();
                if (MustGiveLiquid(bufLiquid) && !bufLiquid.IsBusy())
                {
                    dist = curDist;
                    res = bufLiquid;
                }
            }
        }

        return res;
    }

    /// <summary>
    /// Giving needs this container pressed or on a StaticObject, and a static giver also needs the
    /// opponent pressed. Both type lists must match, this one must not be empty and the opponent
    /// must not be full.
    /// </summary>
    protected virtual bool MustGiveLiquid(LiquidContainer opponent)
    {
        if (m_Pressed || GetParentObject() is StaticObject)
        {
            DataLiquidContainer parameter = Parameters();
            DataLiquidContainer paraOpponent = opponent.Parameters();

            if (GetParentObject() is StaticObject && !opponent.IsPressed())
            {
                return false;
            }

            if (parameter.m_CanGiveTo.Contains(paraOpponent.m_ContainerType) && 
                paraOpponent.m_CanTakeFrom.Contains(parameter.m_ContainerType) && 
                GetLiquidFillRate() > 0 && opponent.GetLiquidFillRate() < 100)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Whole percent, truncated: 333 of 1000 points gives 33; zero capacity gives 0.
    /// </summary>
    public virtual int GetLiquidFillRate()
    {
        int maxLevel = (int)(1000 * Parameters().m_MaxValue + 0.5f);
        if (maxLevel > 0)
        {
            return 100 * m_LiquidValue / maxLevel;
        }

        return 0;
    }

    /// <summary>
    /// Sets the level to proc percent of capacity, e.g. 50 of 1500 points gives 750; the colour is
    /// replaced, not mixed.
    /// </summary>
    public virtual void Fill(int proc, Color color)
    {
        m_LiquidColor = color;
        int value = (int)(proc * (int)(Parameters().m_MaxValue*1000 + 0.5f) / 100); 
        m_LiquidValue = value;
    }

    /// <summary>
    /// Drops targets and level and silences the loop; the colour is kept.
    /// </summary>
    public override void ResetState()
    {
        m_CurrentTarget = null;
        m_Targets.Clear();
        m_LiquidValue = 0;

        if(m_Audio != null)
            m_Audio.Pause(true);
    }

    public override StateMicroSaveData GetState()
    {
        return new LiquidContainerMicroSaveData()
        {
            ValueI = m_LiquidValue,
            Color = ColorConverter.Convert(m_LiquidColor)
        };
    }

    /// <summary>
    /// Data of any other type is ignored.
    /// </summary>
    public override void ApplyState(StateMicroSaveData data)
    {
        if (data is LiquidContainerMicroSaveData)
        {
            LiquidContainerMicroSaveData lmd = (LiquidContainerMicroSaveData)data;
            m_LiquidValue = lmd.ValueI;
            m_LiquidColor = ColorConverter.Convert(lmd.Color);
        }
    }

    /// <summary>
    /// lerp weights the current colour: 0 gives the new colour, 1 keeps the old one.
    /// </summary>
    public virtual void SetColor(Color color, float lerp)
    {
        m_LiquidColor = Color.Lerp(color, m_LiquidColor, lerp);
    }

    public Transform GetCenterTransform()
    {
        return m_CenterTransform;
    }
}
