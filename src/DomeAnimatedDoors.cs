/*
 * Doors that also turn the PhysicsBody children under m_InsideTransform on or off together with
 * their open state, keyed by this object's hash code.
 */
using UnityEngine;

public class DomeAnimatedDoors : AnimatedDoors
{
	[SerializeField]
	protected Transform m_InsideTransform;

	public override void SetOn(bool on, bool silent)
	{
		base.SetOn(on, silent);
		StaticRunChilds(m_InsideTransform, delegate(PhysicsBody b)
		{
			b.EnableBy(on, GetHashCode().ToString());
		});
	}
}
