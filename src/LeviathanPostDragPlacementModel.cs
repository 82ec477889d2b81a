/*
 * After a drag, moves the object to the position that GravityManager.GetLeviathationPosition picks
 * for its mask. It reparents the object and tweens its position, idle rotation and shrink scale.
 * When the tweens end, it refreshes child physics bodies and switches the parent to the IdleGround
 * model. InstantFinalization jumps straight to that end state instead of waiting. The parent's
 * DynamicPosition is registered for ordering in Construct and unregistered in Destruct.
 */
using UnityEngine;

public class LeviathanPostDragPlacementModel : StandardStandardPostDragPlacementModel {
   protected Vector3 m_Position;
   
   public override void Construct() {
      DynamicObject o = GetTransform().GetComponent<DynamicObject>();
      var lPos = GravityManager.Instance.GetLeviathationPosition(this, o.GetMask());
      m_Position = lPos.Position;
      GetTransform().parent = lPos.Parent;
      // Depth is set to the target's z before tweening, so the tween travels only in x and y.
      GetTransform().position = GameObjectHelper.SetZ(GetTransform().position, m_Position.z);
      DynamicPosition p = m_Parent.GetComponent<DynamicPosition>();
      p.RegisterToOrdering();
      // Duration is planar distance over 10, e.g. 5 units gives 0.5 s.
      float t = Vector2.Distance(GetTransform().position, m_Position) / 10f;
      TweenAdaptive.Begin(GetTransform()).Stop().Position(m_Position, t, p).LocalRotation(GetTransform().GetComponent<DynamicObject>().GetIdleRotation(), t).LocalScale(PlacementModelBase.ShrinkMul, t).FinishMethod(AllTweensFinished).Go();
   }
   
   protected override void AllTweensFinished() {
      Finalization();
   }

   protected void Finalization() {
      RunChilds((PhysicsBody c) => {
         c.Refresh();
      });
      m_Parent.CreatePlacementModel("IdleGround");
   }

   public override void InstantFinalization() {
      TweenAdaptive.Begin(GetTransform()).Stop();
      DynamicObject o = GetTransform().GetComponent<DynamicObject>();
      m_Parent.GetComponent<DynamicPosition>().SetGamePosition(m_Position);
      GetTransform().localEulerAngles = o.GetIdleRotation();
      GetTransform().localScale = PlacementModelBase.ShrinkMul;
      
      Finalization();
      // Finalization has just made IdleGround current; it is finalized immediately as well.
      PlacementModelBase m = m_Parent.GetCurModel();
      m?.InstantFinalization();
   }

   public override void Destruct() {
      base.Destruct();
      m_Parent.GetComponent<DynamicPosition>().UnregisterFromOrdering();
   }
}
