/*
 * Plays a looping sound only while the object is held. Init creates the loop, a press unpauses it
 * when sound is enabled, and release or reset pause it. SetSoundEnable changes that gate: turning
 * it off pauses at once, and turning it on resumes at once if the object is already pressed.
 */
using UnityEngine;

public class EnableAudioOnDown : InteractableObject {
   [SerializeField]
   protected SoundType m_Sound;
   protected AudioElement m_Audio;
   /// <summary>
   /// Gate read on press and by SetSoundEnable; Init sets it true.
   /// </summary>
   protected bool m_SoundEnabled;
   
   protected override void Init() {
      base.Init();
      m_Audio = SoundManager.Instance.CreateAudioLoop(m_Sound.m_SoundEnum, transform);
      m_SoundEnabled = true;
   }
   
   public override void ActionDown(Vector3 mousePosition, int index) {
      base.ActionDown(mousePosition, index);
      if (m_SoundEnabled) {
         m_Audio?.Pause(false);
      }
   }
   
   public override void ActionUp(Vector3 mousePosition) {
      m_Audio?.Pause(true);
      base.ActionUp(mousePosition);
   }

   public override void ResetState() {
      base.ResetState();
      m_Audio?.Pause(true);
   }

   protected void SetSoundEnable(bool e) {
      m_SoundEnabled = e;
      if (!e) {
         m_Audio.Pause(true);
      } else {
         if (m_Pressed) {
            m_Audio.Pause(false);
         } 
      }
   }
}
