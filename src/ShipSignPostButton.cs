/*
 * Sign-post button that toggles the ship between sailing in and sailing out. It plays a plastic
 * pick sound when a touch enters.
 */
using UnityEngine;

public class ShipSignPostButton : PushUpInsideDoubleImageButton
{
    [SerializeField] protected ShipMoving m_Ship;

    protected override void Do()
    {
        m_Ship.OnSignPost();
    }

    protected override void TouchEnters(Vector3 mousePosition)
    {
        base.TouchEnters(mousePosition);
        SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0, false, transform);
    }
}
