/*
 * On press, starts a static hint and plays a random sound from the list. This happens only when
 * none of the listed snapper holders has anything snapped.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoorHint : InteractableObject
{
    [SerializeField]
    protected StaticHint m_Hint;
    [SerializeField]
    protected List<SnapperHolder> m_SnapperHolders;
    [SerializeField]
    protected SoundType[] m_Sounds;

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        bool snappsAreEmpty = true;

        // One snapped holder is enough to suppress the hint.
        foreach (SnapperHolder holder in m_SnapperHolders)
        {
            if (holder.GetAnySnappedSnapper() != null)
            {
                snappsAreEmpty = false;
            }
        }

        if (snappsAreEmpty)
        {
            m_Hint.StartHint();
            if (m_Sounds != null && m_Sounds.Length > 0)
            {
                // The integer Random.Range excludes 1000, and the modulo maps the result to an
                // index. For example, 742 % 3 gives sound 1.
                int k = Random.Range(0, 1000) % m_Sounds.Length;
                SoundManager.Instance.CreateAudio(m_Sounds[k], 0, false, this.transform, true, null);
            }
        }
    }
}
