using UnityEngine;





/// <summary>
/// Class <c>CharacterZzz</c> Zzz in the ball after cannon shot
/// </summary>
public class CharacterZzz : ParticlesController
{
	protected override void Init ()
	{
		base.Init ();
		Enable (false, true);
	}

	public override void ResetState ()
	{
		base.ResetState ();
		Enable (false, true);
	}
}
