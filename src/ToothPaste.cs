/*
 * Holds the first brush that enters and, while pressed, gives it paste with a sound whenever it
 * has none.
 */
using UnityEngine;

public class ToothPaste : InteractableObject
{
	protected ToothBrush m_Brush;
	public override void ColliderEnters (PhysicsBody p)
	{
		if(m_Brush == null)
		{
			p.GetRoot().transform.StaticRun<ToothBrush>(tp => m_Brush = tp);
		}
	}
	public override void ColliderExits (PhysicsBody p)
	{
		// Only the held brush leaving clears it, so another brush passing through is ignored.
		if(m_Brush != null)
		{
			p.GetRoot().transform.StaticRun<ToothBrush>(tp => {
				if(m_Brush == tp)
				{
					m_Brush = null;
				}
			});
		}
	}
	public override void ActionStay (Vector3 mousePosition)
	{
		base.ActionStay(mousePosition);
		if(m_Brush != null && !m_Brush.HasPaste())
		{
			m_Brush.EnableToothPaste(true, false);
			SoundManager.Instance.CreateAudio(CastleSounds.Floor3.Shampoo, 0, false, transform);
		}
	}
}
