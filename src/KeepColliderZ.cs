/*
 * Whenever the object is released or its GravityObject hits the ground, each listed transform gets
 * back the z value at the same index in m_PositionZ. The two lists must stay in step, and
 * m_PositionZ must be at least as long.
 */
using System.Collections.Generic;
using UnityEngine;

public class KeepColliderZ : InteractableObject 
{	
    public List<Transform> m_Transforms = new List<Transform>();
    public List<float> m_PositionZ = new List<float>();

    // Use this for initialization
    public override void Start () 
	{
		base.Start ();

		// This assignment replaces any hit-ground delegate that was already set.
		GetComponent<GravityObject> ().m_HitGroundDelegate = AllignObjects;
	}

	public override void ActionUp (Vector3 mousePosition)
	{    
		AllignObjects ();
		base.ActionUp (mousePosition);
	}

    void AllignObjects()
    {
		for (int i = 0; i < m_Transforms.Count; i++)
		{
			m_Transforms[i].position = new Vector3 (m_Transforms [i].position.x, m_Transforms [i].position.y, m_PositionZ[i]);
		}
	}
}
