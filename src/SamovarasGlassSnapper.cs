/*
 * Asks the linked samovar to start filling whenever a glass snaps in.
 */
using UnityEngine;

public class SamovarasGlassSnapper : SnapperHolder
{
    [SerializeField]
    protected Samovaras m_Samovaras;

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);

        m_Samovaras.StartFillIfNeeded();
    }

}
