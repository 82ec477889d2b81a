/*
 * Closes the character selection panel and tells the current game state to open the map, and plays
 * a plastic sound on touch.
 */
using UnityEngine;

public class MapButton : PushUpInsideInteractable
{
    protected override void Do()
    {
        CharacterSelection.Instance.ClosePanel();
        ((GamePlayState)StateManager.Instance.GetState()).OnMap();
    }

    protected override void TouchEnters(Vector3 mousePosition)
    {
        base.TouchEnters(mousePosition);
        SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0.0f, false, transform);
    }
}
