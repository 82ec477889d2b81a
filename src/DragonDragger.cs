/*
 * Flips the dragon while keeping its verlet simulation: each system's state is saved before the
 * base flip, reloaded in the same child order afterwards and has its motion reset from the
 * transform, and the head rotator is flipped as well.
 */
using System.Collections.Generic;
using UnityEngine;

public class DragonDragger : GriffinDragger
{
	[SerializeField]
	protected DragonHeadRotator m_Head;

	public override void SetFlip(bool flip)
	{
		if (flip != m_Flip)
		{
			List<string> summarySaves = new List<string>();
			RunChilds(delegate(VerletSystem s)
			{
				summarySaves.Add(s.Save());
			});
			base.SetFlip(flip);
			RunChilds(delegate(VerletSystem s)
			{
				s.Load(summarySaves[0]);
				summarySaves.RemoveAt(0);
				s.ResetMotionFromTransform();
			});
			m_Head.SetFlip(flip);
		}
	}
}
