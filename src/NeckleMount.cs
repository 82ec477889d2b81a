/*
 * Mount that hides the m_NeckleBack object while mounted on a trigger and shows it again on
 * unmount or reset.
 */
using UnityEngine;

public class NeckleMount : Mount {
   [SerializeField]
   protected GameObject m_NeckleBack;
   public override void OnMountedSilent(CharacterTrigger trigger) {
      base.OnMountedSilent(trigger);
      m_NeckleBack.SetActive(false);
   }
   
   public override void OnUnMounted(CharacterTrigger ct) {
      base.OnUnMounted(ct);
      m_NeckleBack.SetActive(true);
   }

   public override void ResetState() {
      base.ResetState();
      m_NeckleBack.SetActive(true);
   }
}
