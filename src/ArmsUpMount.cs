/*
 * Mount that mounts silently, then places itself mirrored according to which hand triggered it.
 */
using UnityEngine;

public class ArmsUpMount : MountWithStates
{
    public override void OnMounted(CharacterTrigger t)
    {
        OnMountedSilent(t);
        // A right hand gives -1, any other hand gives 1.
        SetPlacementOnMounted(t, (t as CharacterTriggerHand).IsRinght() ? -1 : 1);
    }

    public DataArmsUpMount Parameters()
    {
        return GetConvertedParameters<DataArmsUpMount>();
    }
}
