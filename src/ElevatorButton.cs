/*
 * Elevator button. While pressed, it hides its Idle child renderer, plays a plastic click and logs
 * an analytics event named after the object. On release, it shows the renderer again and moves the
 * camera to m_FloorNumber, unless that floor is already current.
 */
using UnityEngine;

public class ElevatorButton : InteractableObject
{

    public int m_FloorNumber;
    Renderer m_PressedButton;
	
	public override void Start()
    {
        m_PressedButton = transform.Find("Idle").GetComponent<Renderer>();
        base.Start();
	}

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        m_PressedButton.enabled = false;
        SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0, false, transform, true);
        AnalyticsManager.Instance.guiLogEvent("Game_" + transform.name);
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        m_PressedButton.enabled = true;
        SwitchFloor();
    }

    void SwitchFloor()
    {
        // Pressing the current floor's button gives only the visual and sound feedback.
        if (m_FloorNumber != CameraControll.CallGetCurrentFloor())
        {
            CameraControll.CallElevatorSwitchFloor(m_FloorNumber, 0);
            // Refresh runs only after an actual floor change.
            GameButtonsAnimator.Instance.Refresh();
        }
    }
}
