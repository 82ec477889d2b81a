/*
 * Drops an object to a fall position from GravityManager. If the hit collider has a
 * GroundSubLayer, it may queue a character expression and hands off to that layer's placement
 * model with the same position. Otherwise it reparents, tweens position and then rotation, and on
 * finishing plays the drop sound, unlocks, refreshes bodies and switches to IdleGround. On the
 * first FixedUpdate while current, it locks the parent and re-registers ordering at the target
 * depth. InstantFinalization jumps to the end state.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class StandardGravityPlacementModel : StandardStandardPostDragPlacementModel {
   protected Vector3 m_Position;
   protected Vector3 m_Rotation;
   /// <summary>
   /// Counts FixedUpdate runs; only frame 0 does the lock and depth setup.
   /// </summary>
   protected int m_Frame;
   public override void Construct() {
      DynamicObject o = GetTransform().GetComponent<DynamicObject>();
      var fPos = GravityManager.Instance.GetGravityFallPosition(this, o.GetMask());
      GroundSubLayer layer = fPos.Collider.GetComponent<GroundSubLayer>();
      if (layer != null) {
         if (layer.GetCharacterExpression() != ExpressionType.Default) {
            m_Parent.Run<CharacterEmotions>(e => e.PlayExpressionDelayed(layer.GetCharacterExpression(), 0.7f));
         }
         StandardSubLayerGravityPlacementModelParams p = new StandardSubLayerGravityPlacementModelParams();
         p.Position = fPos;
         m_Parent.CreatePlacementModel(layer.GetPlacementModelName(), "", p);
      } else {
         m_Position = fPos.Position;
         m_Rotation = GetTransform().GetComponent<DynamicObject>().GetIdleRotation();
         GetTransform().parent = fPos.Parent;
         DynamicPosition p = m_Parent.GetComponent<DynamicPosition>();
         p.RegisterToOrdering();
         // Duration is planar distance over 10 plus 0.15 s, e.g. 2 units gives 0.35 s.
         float t = Vector2.Distance(GetTransform().position, m_Position) / 10 + 0.15f;
         TweenAdaptive.Begin(GetTransform()).Stop().Position(m_Position, t, p).PositionVelocity(2.0f).LocalScale(PlacementModelBase.ShrinkMul, 0.15f).FinishMethod(FallFinished).Go();
         SetProcessing(true);
      }
   }

   public override void FixedUpdate() {
      // The lock key here matches the one Finalization unlocks.
      if (m_Parent.GetCurModel() == this && m_Frame == 0) {
         if (m_Parent == null) {
            Debug.Log("dynamic position == null");
            return;
         }
         m_Parent.LockBySession("Gravity_" + this + "_" + GetHashCode());
         if (m_Parent == null) {
            Debug.Log("dynamic position == null");
            return;
         }
         DynamicPosition p = m_Parent.GetComponent<DynamicPosition>();
         p.UnregisterFromOrdering();
         // Ordering is dropped, z is set to the target, then ordering is registered again at the
         // new depth.
         GetTransform().position = GameObjectHelper.SetZ(GetTransform().position, m_Position.z);
         p.RegisterToOrdering();
         m_Frame++;
      }
   }

   protected virtual void FallFinished() {
      // Rotation straightens only after the fall tween ends.
      TweenAdaptive.Begin(GetTransform()).Stop().LocalRotation(m_Rotation, 0.15f).FinishMethod(AllTweensFinished).Go();
   }

   protected override void AllTweensFinished() {
      Run<DynamicObject>(c => c.DropSound());
      Finalization();
   }

   protected virtual void Finalization() {
      m_Parent.UnLockBySession("Gravity_" + this + "_" + GetHashCode());
      RunChilds((PhysicsBody c) => {
         c.Refresh();
      });
      m_Parent.CreatePlacementModel("IdleGround");
   }

   public override void InstantFinalization() {
      TweenAdaptive.Begin(GetTransform()).Stop();
      DynamicObject o = GetTransform().GetComponent<DynamicObject>();
      m_Parent.GetComponent<DynamicPosition>().SetGamePosition(m_Position);
      GetTransform().localEulerAngles = m_Rotation;
      GetTransform().localScale = PlacementModelBase.ShrinkMul;
      Finalization();
      // The IdleGround model just created is finalized too.
      PlacementModelBase m = m_Parent.GetCurModel();
      m?.InstantFinalization();
   }

   public override void Destruct() {
      base.Destruct();
      m_Parent.GetComponent<DynamicPosition>().UnregisterFromOrdering();
      SetProcessing(false);
   }
}
