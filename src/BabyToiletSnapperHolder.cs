/*
 * After the base snap effects, plays one fixed extra sound attached to this holder's transform.
 */
using UnityEngine;

public class BabyToiletSnapperHolder : SnapperHolderAnimation    
{    
    public override void PlayEffects(Snapper snapper)
    {
        base.PlayEffects(snapper);
        SoundManager.Instance.CreateAudio(CastleSounds.Floor3.ToiletFart, 0, false, transform);
    }
}
