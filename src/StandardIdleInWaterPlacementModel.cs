/*
 * Idle placement that bobs the object up and down. Each Update advances time and replaces the
 * previous vertical offset with sin(3t)/20, so the offset stays within ±0.05 and never
 * accumulates. The start time is random between 0 and 3, so objects bob out of step.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class StandardIdleInWaterPlacementModel : StandardIdlePlacementModel {
   protected float m_Displacement;
   protected float m_Time;

   public override void Construct() {
      base.Construct();
      m_Time = Random.Range(0, 3.0f);
      SetProcessing(true);
   }
   
   public override void Update() {
      m_Time += Time.deltaTime;
      UpdateDisplacement();
   }

   protected void UpdateDisplacement() {
      DynamicPosition p = m_Parent.GetComponent<DynamicPosition>();
      Vector3 pos = p.GetGamePosition();
      
      pos.y -= m_Displacement;
      m_Displacement = Mathf.Sin(m_Time * 3) / 20;
      pos.y += m_Displacement;
      
      p.SetGamePosition(pos);
   }
   
   public override void InstantFinalization() {
      base.InstantFinalization();
      m_Time = 0.0f;
      UpdateDisplacement();
   }
   public override void Destruct() {
      base.Destruct();
      SetProcessing(false);
   }
}
