/*
 * Separate click area that toggles the changer's door and plays the close or open sound picked
 * from the door's new state, but ignores clicks while the changer is processing a diamond.
 */
using UnityEngine;

public class DiamondShapeChangerDoorClick : InteractableObject
{
    [SerializeField]
    protected DiamondShapeChanger m_Changer;
    [SerializeField]
    protected DiamondShapeChangerDoor m_Door;

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        if (!m_Changer.IsInProcess())
        {
            m_Door.ToggleOn();
            SoundManager.Instance.CreateAudio(
                m_Door.IsOn() ? MountainSounds.Floor1.DiamondMachineClose : MountainSounds.Floor1.DiamondMachineOpen,
                0.0f, false, transform);
        }
    }
}
