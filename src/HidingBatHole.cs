/// <summary>
/// Snapper holder linked to a HidingBat. Playing its snap effects also marks the bat as inside,
/// which starts the bat's blink loop, and it can play the bat blink sound at its own position.
/// </summary>
public class HidingBatHole : SnapperHolder
{
	[UnityEngine.SerializeField]
	protected HidingBat m_BatHide;

    public override void PlayEffects(Snapper snapper)
    {
        base.PlayEffects(snapper);
        m_BatHide.SetBatInside(true);
    }

    public void PlayBlinkSound()
        {
                SoundManager.Instance.CreateAudio(CastleSounds.Floor1.BatBlink, 0f, false, this.transform, true, null);
        }
}
