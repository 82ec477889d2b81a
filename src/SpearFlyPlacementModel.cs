/*
 * Placement model that launches a spear. It disables the spear's physics bodies, detaches it and
 * flies it along its rotated up direction at 10 units per second while the tilt grows. After 5
 * seconds it destroys the object.
 */
using UnityEngine;

public class SpearFlyPlacementModel : StandardDynamicPlacementModel
{
	protected Vector3					m_Position;
	protected Vector3					m_Direction;
	protected float 					m_Time;

	public override void Construct ()
	{
		m_Time = 5f;
        this.RunChilds<PhysicsBody>((PhysicsBody b) =>
            {
                b.EnableBy (false, GetHashCode ().ToString ());
            });
		// The lock key includes this instance's hash, so each flight has its own session.
		m_Parent.LockBySession ("SpearFly_" + this.GetHashCode ());
		// Detaching keeps the flight in world space, independent of the former parent.
		GetTransform ().parent = null;
		m_Position = GetTransform ().position;
		m_Direction = GetTransform ().eulerAngles;
		TweenAdaptive.Begin (GetTransform ())
			.Stop ()
			.LocalScale(Vector3.one, 0.3f)
			.Go ();
		
		SetProcessing(true);
	}


	public override void Update()
	{
		Vector3 up = new Vector3 (0, 1, 0);
		Vector3 force = new Vector3 ();
		// World up rotated by the stored Euler angles gives the flight direction; for example, z
		// at 90 points along -X.
		force = new Quaternion () { eulerAngles = m_Direction } * up;
		m_Position += 10 * force * Time.deltaTime;
		GetTransform ().position = m_Position;
		GetTransform ().eulerAngles = m_Direction;
		// Wrapping z into -180..180 lets Sign pick the side the spear already leans to, so the
		// tilt grows away from vertical at 20 degrees per second; exactly 0 counts as positive.
		if (m_Direction.z > 180) {
			m_Direction.z -= 360;
		}
		m_Direction.z += Mathf.Sign(m_Direction.z) * Time.deltaTime * 20;

		m_Time -= Time.deltaTime;
		if (m_Time < 0) {
			Finalization ();
		}

	}

	protected void Finalization()
	{
		// Destruct turns processing off before the object is destroyed.
		Destruct ();
		GameObjectHelper.Destroy (GetTransform ().gameObject);
	}

	public override void InstantFinalization()
	{
		Finalization ();
	}

	public override void Destruct()
	{
		base.Destruct ();
		SetProcessing(false);
	}
}
