/*
 * Plays Fly and tweens the dragon to the levitation position from GravityManager at 10 units per
 * second, or four times slower when built with DragonPostDragPlacementModelParams, as a snap does.
 */
using UnityEngine;

public class DragonPostDragPlacementModelParams : PlacementModelBaseParams
{
}
public class DragonPostDragPlacementModel : LeviathanPostDragPlacementModel
{
	public override void Construct()
	{
		base.Construct();
		m_Parent.Run(delegate(CharacterAnimator a)
		{
			a.SetMainAnimation("Fly");
		});
		DynamicObject component = GetTransform().GetComponent<DynamicObject>();
		GravityManager.GravityFinalPosition leviathationPosition = GravityManager.Instance.GetLeviathationPosition(this, component.GetMask());
		m_Position = leviathationPosition.Position;
		// For example, 20 units away takes 2 seconds, or 8 seconds with the snap parameters; the
		// distance ignores z.
		float time = Vector2.Distance(GetTransform().position, m_Position) / 10f;
		if (m_Parameters is DragonPostDragPlacementModelParams)
		{
			time *= 4f;
		}
		TweenAdaptive.Begin(GetTransform()).Position(m_Position, time, m_Parent.GetComponent<DynamicPosition>()).Go();
	}
}
