using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// A push button that toggles the linked doors with animation and plays a sliding sound. A separate
/// button sound plays when a touch enters it.
/// </summary>
public class YetiButton : PushUpInsideDoubleImageButton
{
    [SerializeField]
    protected PlaygroundDoors m_Doors;

    protected override void Do()
    {
        // The door's current IsOn value is read and inverted here.
        m_Doors.SetOn(!m_Doors.IsOn(), false);
        SoundManager.Instance.CreateAudio(MountainSounds.Floor3.RockGateSlide, 0, false, transform);
    }

    protected override void TouchEnters(Vector3 mousePosition)
    {
        base.TouchEnters(mousePosition);
        SoundManager.Instance.CreateAudio(MountainSounds.Floor3.RockButton, 0, false, transform);
    }
}
