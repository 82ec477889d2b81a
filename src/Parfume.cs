/*
 * While held, sprays on every 40th frame, making one unscented character in the circle play a
 * pleasure expression. The set is cleared on release and reset, so each character reacts once per
 * press.
 */
using UnityEngine;
using System.Collections.Generic;

public class Parfume : EnableParticlesOnDown 
{
	protected HashSet<CharacterEmotions> m_ParfumedCharacters = new HashSet<CharacterEmotions>();
	[SerializeField]
	protected PhysicsSingleCircle m_ParfumeCircle;

	public override void ActionStay(Vector3 mousePosition)
	{
		base.ActionStay(mousePosition);
		// For example, frames 80 and 120 spray and frames 81 to 119 do not.
		if(AdvancedTime.Instance.GetFrame() % 40 == 0)
		{
			Spray();
		}
    }
	
	public override void ActionUp(Vector3 mousePosition)
	{
		base.ActionUp(mousePosition);
		m_ParfumedCharacters.Clear();
    }

	protected virtual void Spray()
	{
		List<PhysicsBody> bodies = PhysicsBroadphase.Instance.GetCollisionsList(m_ParfumeCircle, PhysicsBodyType.Click);
		// Ascending z puts the lowest-z body first; the break limits each spray to one new
		// character.
		bodies.Sort(delegate(PhysicsBody e1, PhysicsBody e2) {return e1.transform.position.z.CompareTo(e2.transform.position.z);});
		foreach (var item in bodies)
		{
			var character = item.GetRoot().GetComponent<CharacterEmotions>();
			if(character != null && !m_ParfumedCharacters.Contains(character))
			{
				character.PlayExpression(ExpressionType.Pleasure);
				m_ParfumedCharacters.Add(character);
				break;
			}
		}
    }
	
	public override void ResetState ()
	{
		base.ResetState();
		m_ParfumedCharacters.Clear();
	}
}
