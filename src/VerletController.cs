/*
 * While position tracking is on, pulls one Verlet atom toward this object's position plus an eased
 * offset. It can keep the atom within a radius of a limit transform and relax the system's
 * constraints afterwards. Update runs the pull step m_ProcessSpeed times per frame, and
 * SetProcessSpeed raises that for two seconds before it falls back to one. Save and Load store the
 * local position and the tracking flag as JSON.
 */
using System;
using UnityEngine;

[Serializable]
public class VerletControllerSave
{
    [SerializeField]
    public bool m_Position;

    [SerializeField]
    public Vector3 SavePosition;
}

[ExecuteInEditMode]
public class VerletController : VerletObject
{
    [SerializeField]
    protected VerletAtom m_A;

    [SerializeField]
    protected bool m_SatisfyConstrains;

    [SerializeField]
    protected VerletSystem m_System;

    [SerializeField]
    public bool m_Position;

    [SerializeField]
    protected float m_Speed;

	[SerializeField]
	protected bool m_SecondaryLimitation = true;

	[SerializeField]
	protected Transform m_LimitTransform;

	[SerializeField]
	protected float m_LimitDistance;
    
    [SerializeField]
    protected Vector2 m_Offset;

    protected Vector2 m_CurOffset;

    /// <summary>
    /// Sets the number of pull steps per frame. Each step uses the full frame delta, so raising
    /// this speeds up the pull proportionally.
    /// </summary>
    protected int m_ProcessSpeed = 1;

    protected float m_TimeToDropSpeed;

    public VerletAtom GetAtom()
    {
        return m_A;
    }

    public void SetPositionTracking(bool p)
    {
        m_Position = p;
    }

    public void SetSatisfyConstrains(bool p)
    {
        m_SatisfyConstrains = p;
    }

    protected void Update()
    {
        for (int i = 0; i < m_ProcessSpeed; i++)
        {
            Process();
        }

        if (m_TimeToDropSpeed > 0f)
        {
            m_TimeToDropSpeed -= Time.deltaTime;

            if (m_TimeToDropSpeed <= 0f)
            {
                m_ProcessSpeed = 1;
            }
        }
    }

    protected void Process()
    {
        if (m_Position && m_A != null)
        {
            // The offset eases toward m_Offset at one unit per second and resets to zero whenever
            // tracking is off.
            m_CurOffset = Vector2.MoveTowards(m_CurOffset, m_Offset, Time.deltaTime);

            Vector2 target = Limit(transform.position + (Vector3)m_CurOffset, false);
            float d = Vector2.Distance(m_A.Position, target);

            // Step length grows with the remaining distance, so the atom slows as it closes in.
            // For example, d 2, m_Speed 5 and a 0.02 s frame move it 0.2 units.
            m_A.Position = Vector3.MoveTowards(m_A.Position, target, Time.deltaTime * m_Speed * d);

            if (m_SecondaryLimitation)
            {
                m_A.Position = Limit(m_A.Position, true);
            }

            // Constraint relaxation is skipped once the atom is within 0.01 of the target.
            if (m_SatisfyConstrains && d > 0.01f)
            {
                m_System.SatisfyConstrains();
            }

            m_A.ResetMotionFromTransform();
        }
        else
        {
            m_CurOffset = Vector2.zero;
        }
    }

    protected virtual Vector2 Limit(Vector3 p3, bool hard)
    {
        if (m_LimitTransform != null)
		{
			Vector3 o = m_LimitTransform.position;
			var d = Vector2.Distance(o, p3);
			// Clamps to a circle of radius m_LimitDistance around the limit transform, but only
			// beyond 0.5 units, so a radius under 0.5 still allows points up to 0.5 away. For
			// example, radius 3 and a point 5 away move the point to 3 along the same direction.
			// The distance test ignores z, and the result is returned as a Vector2.
			if (d > m_LimitDistance && d > 0.5f)
			{
				Vector3 p = p3 - o;
                p.Normalize();
                p *= m_LimitDistance;
                p3 = o + p;
			}
		}

        return p3;
    }

    public override string Save()
    {
        VerletControllerSave saveState = new VerletControllerSave() 
        { 
            SavePosition = transform.localPosition,
            m_Position = m_Position
        };
        return JsonUtility.ToJson(saveState);
    }

    public override void Load(string state)
    {
        VerletControllerSave saveState = new VerletControllerSave();
        JsonUtility.FromJsonOverwrite(state, saveState);
        transform.localPosition = saveState.SavePosition;
        m_Position = saveState.m_Position;
    }

    /// <summary>
    /// The boost lasts two seconds and is counted down in Update.
    /// </summary>
    public void SetProcessSpeed(int s)
    {
        m_ProcessSpeed = s;
        m_TimeToDropSpeed = 2;
    }
}
