/*
 * A floor button that plays a plastic pick sound on touch and, when pressed, switches the camera
 * straight to the fixed floor m_Floor. The switch waits for the end of the frame, and after it
 * GameButtonsAnimator refreshes the up and down buttons for the new floor.
 */
using System.Collections;
using UnityEngine;

public class FloorButtonDoubleImages : PushUpInsideDoubleImageButton
{
    [SerializeField]
    protected int m_Floor;
    
    protected override void TouchEnters(Vector3 mousePosition)
    {
        base.TouchEnters(mousePosition);
        SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0.0f, false, transform, true);
    }

    protected override void TouchExits(Vector3 mousePosition)
    {
        base.TouchExits(mousePosition);
    }

    protected override void Do()
    {
        StartCoroutine(Method());
    }

    protected IEnumerator Method()
    {
        // The switch runs only after the current frame has finished rendering.
        yield return new WaitForEndOfFrame();

        CameraControll.Instance.GetCurrentFloor();
        CameraControll.Instance.SwitchFloor(m_Floor, 0.0f, false);

        // Runs after the switch, so up and down visibility matches the new floor.
        GameButtonsAnimator.Instance.Refresh();
    }
}
