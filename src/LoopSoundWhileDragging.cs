/*
 * Extends the hold-to-play loop so that, during a drag, the sound plays only while the object
 * actually moves, with its volume set from planar speed.
 */
using UnityEngine;

public class LoopSoundWhileDragging : EnableAudioOnDown {
   protected Vector3 m_LastPosition;
   
   public override void ActionDown(Vector3 mousePosition, int index) {
      base.ActionDown(mousePosition, index);
      m_LastPosition = transform.position;
      m_Audio?.Pause(false);
   }

   public override void ActionStay(Vector3 mousePosition) {
      base.ActionStay(mousePosition);
      Vector3 distance = transform.position - m_LastPosition;
      distance.z = 0.0f;
      Drag(distance);
      m_LastPosition = transform.position;
   }

   protected virtual void Drag(Vector3 distance) {
      // A move of 0.05 units or less in a frame counts as still and pauses the loop.
      bool r = distance.magnitude > 0.05f && m_SoundEnabled;
      m_Audio.Pause(!r);
      if (r) {
         Vector3 v = distance / Time.deltaTime;
         v.z = 0.0f;
         // Speed is capped at 10 units/s and then scaled, e.g. 4 units/s gives 0.4 × 2.5 = 1.0,
         // and 10 or more gives 2.5.
         float vol = Mathf.Min(v.magnitude / 10f, 1f) * 2.5f;
         m_Audio.SetParameter(new Volume(vol));
      }
   }

   public override void ActionUp(Vector3 mousePosition) {
      base.ActionUp(mousePosition);
      m_Audio?.Pause(true);
   }
}
