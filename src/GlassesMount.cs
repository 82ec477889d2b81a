/*
 * Parents the mount under the target's "Eyes" child and takes its height from the sibling
 * "EyesOpen".
 */
using UnityEngine;

public class GlassesMount : Mount 
{
    public override void OnMounted(CharacterTrigger trigger)
    {
        OnMountedSilent(trigger);

        Transform eyes = trigger.transform.Find("Eyes");
        Vector3 position = new Vector3(Parameters().m_Position.x, eyes.Find("EyesOpen").localPosition.y, Parameters().m_Position.z);
        Run<BehaviourModelBase>(c => c.CreatePlacementModel("MountSnap", "", new StandardMountSnapPlacementModelParams(eyes, position, Parameters().m_Rotation, Parameters().m_Scale, () => {
            PlayEffects(trigger);
            trigger.PlayEffects(this);
        })));
    }
}
