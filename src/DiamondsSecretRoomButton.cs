/*
 * Button that closes the linked DiamondsSecretRoom when triggered and plays a plastic pick sound
 * when a touch enters it.
 */
using UnityEngine;

public class DiamondsSecretRoomButton : PushUpInsideDoubleImageButton {

        [SerializeField]
        protected DiamondsSecretRoom m_Room;

        protected override void Do()
        {
                m_Room.SetOn(false);
        }

        protected override void TouchEnters(Vector3 mousePosition)
        {
                base.TouchEnters(mousePosition);
                SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0, false, this.transform, true, null);
        }
}
