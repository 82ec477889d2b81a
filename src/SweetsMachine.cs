/*
 * Ice cream machine driven by its own animation. A press on an empty machine plays the process
 * clip, whose key frames do the work: "Create" spawns an ice cream with physics blocked and snaps
 * it, "Pour" rerolls the topping and shows it, and "Finished" unblocks physics. Taking the ice
 * cream out plays the end clip and a sound.
 */
using UnityEngine;

public class SweetsMachine : SnapperHolderNoSnap
{
    [SerializeField]
    protected Animation m_Animation;

    [SerializeField]
    protected ObjectInstanceCreator m_IceCreamCreator;

    private const string m_ProcessAnimation = "SweetsMachine_IceCreamProcess";
    private const string m_ReleaseAnimation = "SweetsMachine_IceCreamEnd";

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0.0f, false, transform);

        // A press while an ice cream is held only makes the click sound.
        if (GetAnySnappedSnapper() == null)
        {
            m_Animation.Play(m_ProcessAnimation);
            SoundManager.Instance.CreateAudio(MountainSounds.Floor2.IceMachinePlay, 0.0f, false, transform);
        }
    }
    public override void AnimationKeyFrame(string key)
    {
        base.AnimationKeyFrame(key);

        if (key == "Create")
        {
            Snapper snapper = m_IceCreamCreator.CreateObject().GetComponent<Snapper>();
            // Physics is blocked under this machine's hash key while the ice cream sits in the
            // machine; "Finished" lifts it with the same key.
            snapper.GetParentObject().RunChilds<PhysicsBody>((b) => { b.EnableBy(false, GetHashCode().ToString()); });
            Snap(snapper);

            snapper.GetComponent<IceCreamShape>().SetRandomBottom();
            // The topping chosen here is replaced at "Pour" before ShowTopping.
            snapper.GetComponent<IceCreamShape>().SetRandomTopping();
        }

        if (key == "Pour")
        {
            IceCreamShape shape = GetAnySnappedSnapper().GetComponent<IceCreamShape>();
            shape.GetComponent<IceCreamShape>().SetRandomTopping();
            shape.ShowTopping();
        }

        if(key == "Finished")
            GetAnySnappedSnapper().GetParentObject().RunChilds<PhysicsBody>((b) => { b.EnableBy(true, GetHashCode().ToString()); });
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);

        m_Animation.Play(m_ReleaseAnimation);
        SoundManager.Instance.CreateAudio(MountainSounds.Floor2.IceMachineTake, 0.0f, false, transform);
    }
}
