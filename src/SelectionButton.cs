/*
 * Toggles the character selection panel unless a FloorLockType under the current floor's transform
 * reports that it is locked. Touching it plays a plastic sound.
 */
using UnityEngine;

public class SelectionButton : PushUpInsideInteractable
{
    protected override void Do()
    {
        bool skip = false;
        
        int floor = CameraControll.Instance.GetCurrentFloor();
        AdvancedMonoBehaviour.StaticRunChilds<FloorLockType>(FloorsManager.Instance.m_FloorTransforms[floor], (FloorLockType l) => {
            // Each lock visited overwrites skip, so when there are several locks the last one
            // visited decides.
            skip = l.IsLocked();
        }, false);

        if(!skip)
        {
            CharacterSelection.Instance.TogglePanel();
        }
    }

    protected override void TouchEnters(Vector3 mousePosition)
    {
        base.TouchEnters(mousePosition);
        SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0.0f, false, transform);
    }
}
