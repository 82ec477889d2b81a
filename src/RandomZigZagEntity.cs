/*
 * Moves an object along a wandering zigzag inside a capsule. FixedUpdate steers a raw position
 * toward random target points, adds inertia, smooths the result into m_OPosition and pushes it
 * back toward the capsule. LateUpdate blends the last two smoothed positions for display at a
 * fixed local z. The capsule comes from a parent RandomZigZagFlyHub, which also pauses movement at
 * near-zero alpha, or from SetBody. SetFinalPosition redirects the entity to a given point with a
 * callback.
 */
using UnityEngine;

public class RandomZigZagEntity : InteractableObject
{
	private float m_startZ;
	public float m_Speed;
	public float m_SpeedDistance = 0.3f;
	public float m_SpeedDistanceLimitation = 2.1f;
	public float m_InertionV;
	public float m_InertionNormalization;
	public int m_IterationsChangeTime;

	/// <summary>
	/// Exponent of the pull-back curve; values at or below 0.0001 turn the pull-back off.
	/// </summary>
	public float m_Pow = 10000;

	/// <summary>
	/// Fixed steps left before a new target is picked even if the current one is not reached.
	/// </summary>
	protected int m_Time;

	protected Vector2 m_PrevOPosition;
	protected Vector2 m_Inertion;
	protected Vector2 m_OPosition;
	protected Vector2 m_Position;

	protected Vector2 m_NextPosition;
	protected PhysicsCapsule m_Body;
	protected RandomZigZagFlyHub m_Hub;
	public ActionDelegate m_FinalAction;

	protected override void Init()
	{
		m_Hub = GetComponentInParent<RandomZigZagFlyHub>();

		if (m_Hub != null)
		{
			if (m_Body == null)
			{
				m_Body = m_Hub.GetBody();
				StartPosition();
			}
		}

		if (GetComponent<Cloud>())
		{
			m_startZ = GetComponent<Cloud>().GetOriginalZ();
		}
	}

	public void SetBody(PhysicsCapsule pc)
	{
		m_Body = pc;
		// Starts from the current position with a small fixed inertia instead of a random point.
		m_OPosition = m_PrevOPosition = m_Position = transform.position;
		m_Inertion = new Vector2(-0.1f, 0.3f);
		m_NextPosition = m_Body.GetRandomPoint();
	}

	public PhysicsCapsule GetBody()
	{
		return m_Body;
	}

	public void StartPosition()
	{
		m_OPosition = m_PrevOPosition = m_Position = m_Body.GetRandomPoint();
		m_Inertion = Vector2.zero;

		transform.position = m_Position;
		m_NextPosition = m_Body.GetRandomPoint();
	}

	public void SetFinalPosition(Vector3 v, ActionDelegate finalAction)
	{
		m_NextPosition = v;
		// Allows 1500 fixed steps to reach the point, which is about 30 seconds at Unity's default
		// 0.02 s step.
		m_Time = 1500;
		m_FinalAction = finalAction;
	}

	protected void FixedUpdate()
	{
		if (m_Body != null)
		{
			if (m_Hub != null && !m_Hub.IsEnabled())
			{
				return;
			}

			m_PrevOPosition = m_OPosition;

			Vector2 lastPosition = m_Position;
			float speed = m_Speed;
			// Example: at a distance of 1.0 with m_SpeedDistance 0.3, 0.7 is left and speed is
			// multiplied by 1.7^5, about 14.2. A distance of 5 clamps to 2.1, giving 3.1^5, about
			// 286. Inside m_SpeedDistance there is no boost.
			float distanceLeft = Mathf.Clamp(Vector2.Distance(m_NextPosition, m_Position) - m_SpeedDistance, float.MinValue, m_SpeedDistanceLimitation);

			if (distanceLeft > 0)
			{
				speed *= Mathf.Pow(1 + distanceLeft, 5f);
			}

			m_Position = Vector3.MoveTowards(m_Position, m_NextPosition, speed);
			m_Time--;
			if (Vector2.Distance(m_Position, m_NextPosition) < 0.1f || m_Time < 0)
			{
				// The callback stays set after it runs, so it is called again at every later
				// target change.
				if (m_FinalAction != null)
					m_FinalAction();

				m_NextPosition = m_Body.GetRandomPoint();
				m_Time = m_IterationsChangeTime;
			}


			// Adds the previous step's direction, then stores the new step normalized to a fixed
			// length m_InertionNormalization. A zero step gives zero inertia.
			m_Position += m_InertionV * m_Inertion;
			m_Inertion = m_Position - lastPosition;
			m_Inertion = m_Inertion.normalized * m_InertionNormalization;
			// Each fixed step moves the smoothed position 5% of the way toward the raw one.
			m_OPosition = 0.95f * m_OPosition + 0.05f * m_Position;

			if (m_Pow > 0.0001f)
			{
				Vector3 pa = m_Body.GetA().transform.position;
				Vector3 pb = m_Body.GetB().transform.position;
				float radius = m_Body.GetRadius();
				Geometry.PointSegmentDistanceResult result = Geometry.PointDistanceToSegment(pa, pb, m_OPosition);
				float distRate = result.Distance / radius;

				if (distRate > 1f)
				{
					// Example: radius 1 and distance 1.2 give a rate of 1.2, and with the default
					// exponent the value is about 1. The smoothed point is then placed back on the
					// capsule surface; this holds for any rate below 2.
					float value = Mathf.Pow(distRate - 1f, m_Pow) + 1f;
					Vector2 dir = m_OPosition - result.Position;
					dir.Normalize();
					dir *= radius * value;
					m_OPosition = result.Position + dir;
				}
			}
		}
	}

	protected void LateUpdate()
	{
		float cur = AdvancedTime.Instance.GetCur();
		float prev = AdvancedTime.Instance.GetPrev();

		// Blends the two latest smoothed positions using the weights from AdvancedTime.
		transform.position = cur * m_OPosition + prev * m_PrevOPosition;
		Vector3 v = transform.localPosition;
		// z is forced to m_startZ, which is the Cloud's original z when one is present and 0
		// otherwise.
		transform.localPosition = new Vector3(v.x, v.y, m_startZ);
	}

	public void SetAlpha(float a)
	{
		RunChilds<SpriteRenderer>( (SpriteRenderer r) =>
			{
				Color c = r.color;
				c.a = a;
				r.color = c;
			});
	}

	public override void PostLoad()
	{
		base.PostLoad();
		StartPosition();
	}
}
