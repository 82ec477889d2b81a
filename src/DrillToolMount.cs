/*
 * Decides who may mount the drill tool. Mounting is refused while the holder already has a snapped
 * snapper. A Character or GiantCharacter is snapped into this object's SnapperHolder instead of
 * mounting the normal way.
 */
using UnityEngine;

public class DrillToolMount : AnimatingMount
{
    [SerializeField] protected SnapperHolder m_SnapperHolder;

    public override bool CanBeMounted(CharacterTrigger ct)
    {
        if (m_SnapperHolder.GetAnySnappedSnapper() != null)
        {
            return false;
        }

        var ch = ct.GetParentCharacter();

        // For these characters the character needs a Snapper, this object needs a SnapperHolder,
        // and the character's behaviour model must have no lock session (an empty string).
        if (ch is Character || ch is GiantCharacter)
        {
            if (ch.GetComponent<Snapper>() == null)
            {
                return false;
            }

            if (this.GetComponent<SnapperHolder>() == null)
            {
                return false;
            }

            if (ch.GetComponent<BehaviourModelBase>().GetLockSession() != string.Empty)
            {
                return false;
            }
        }

        return base.CanBeMounted(ct);
    }

    public override void OnMounted(CharacterTrigger ct)
    {
        var ch = ct.GetParentCharacter();

        if (ch is Character || ch is GiantCharacter)
        {
            var snr = ch.GetComponent<Snapper>();

            this.GetComponent<SnapperHolder>().Snap(snr);
        }
        else
        {
            base.OnMounted(ct);
        }
    }
}
