/*
 * Stops a legacy Animation in the selection menu and plays the named clip in game, along with the
 * shared base state changes.
 */
using UnityEngine;

public class MagicFlowerSelectificator : SelificatorBase
{
	[SerializeField]
	protected string m_AnimationName;
	[SerializeField]
	protected Animation m_Animation;

	public override void SetGui ()
	{
		m_Animation.Stop();
		m_Animation.playAutomatically = false;

		SetGuiUniversal ();
	}

	public override void SetGame ()
	{
		m_Animation.playAutomatically = true;
		m_Animation.Play(m_AnimationName);

		SetGameUniversal ();
	}
}
