/*
 * Snapper holder on the toilet that accepts snaps only while the lid is open and adds a toilet
 * sound to the base snap effects.
 */
using UnityEngine;

public class ToiletSHA : SnapperHolderAnimation
{
    [SerializeField]
    protected Toilet					m_Toilet;

	public override bool CanSnap (Snapper snapper)
	{
		// The lid check runs first, so base.CanSnap is not evaluated while the lid is closed.
		return 	m_Toilet.IsOpen() && base.CanSnap (snapper);
	}

	public override void PlayEffects (Snapper snapper)
	{
		base.PlayEffects (snapper);
		SoundManager.Instance.CreateAudio (CastleSounds.Floor3.ToiletFart, 0, false, transform);
	}
}
