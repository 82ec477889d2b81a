/// <summary>
/// A snap handler that turns the dragon's fly decision on when it is snapped, silently or not, and
/// off when released. A normal snap and a release also request PostDrag, so a snap resolves to the
/// fly variant with slower-tween parameters and a release resolves to the ground variant.
/// </summary>
public class DragonCharacterSH : HorseSHA
{
	protected override void SnapSilent(Snapper snapper)
	{
		base.SnapSilent(snapper);
		m_Horse.Run(delegate(DragonBehaviourDecision d)
		{
			d.Get<FlyDecisionType>().SetOn(true);
		});
	}

	public override void Snap(Snapper snapper)
	{
		base.Snap(snapper);
		m_Horse.Run(delegate(DragonBehaviourDecision d)
		{
			d.Get<FlyDecisionType>().SetOn(true);
		});
		m_Horse.Run(delegate(DragonBehaviourModel b)
		{
			b.CreatePlacementModel("PostDrag", string.Empty, new DragonPostDragPlacementModelParams());
		});
	}

	public override void Release(Snapper snapper)
	{
		base.Release(snapper);
		m_Horse.Run(delegate(DragonBehaviourDecision d)
		{
			d.Get<FlyDecisionType>().SetOn(false);
		});
		m_Horse.Run(delegate(DragonBehaviourModel b)
		{
			b.CreatePlacementModel("PostDrag", string.Empty);
		});
	}
}
