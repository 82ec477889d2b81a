/// <summary>
/// Maps StaticIdle to GiantIdle_Static and passes other animations unchanged.
/// </summary>
public class GiantAnimator : CharacterAnimator
{
	public override void SetMainAnimation (string animation)
	{
		if (animation == "StaticIdle")
			animation = "GiantIdle_Static";
		
		base.SetMainAnimation (animation);
	}
}
