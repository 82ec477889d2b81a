/*
 * When pressed, steps the camera one floor up from the current floor at the end of the frame, then
 * refreshes the up and down buttons. Touching it plays a plastic sound.
 */
using System.Collections;
using UnityEngine;

public class FloorUpButton : PushUpInsideInteractable
{
    protected override void Do()
    {
        StartCoroutine(Method());
    }

    protected IEnumerator Method()
    {
        yield return new WaitForEndOfFrame();

        int floorIndex = CameraControll.Instance.GetCurrentFloor();
        // The target is the current index plus one; this method does not check whether that floor
        // exists.
        CameraControll.Instance.SwitchFloor(floorIndex + 1, 0.0f, false);

        GameButtonsAnimator.Instance.Refresh();
    }

    protected override void TouchEnters(Vector3 mousePosition)
    {
        base.TouchEnters(mousePosition);
        SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0.0f, false, transform);
    }
}
