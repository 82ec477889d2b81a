/*
 * Placement model that moves an object with a finger or pointer. Construct locks the parent for
 * that finger's session, tweens to the drag rotation and unit scale, and registers a frame key.
 * InputActionDown reparents the object under a new drag parent in the dragging folder and forwards
 * the press. InputActionStay moves it toward the pointer, refreshes physics bodies, forwards the
 * move and scrolls the camera near screen edges. InputActionUp destroys the drag parent, unlocks
 * and switches to PostDrag, then lets a post-drag model resolve. Destruct undoes the
 * registrations.
 */
using System;
using UnityEngine;

/// <summary>
/// Drag settings: finger index used in lock and parent names, target offset from the pointer,
/// whether to pull toward the pointer, and maximum move speed per second.
/// </summary>
public class DraggingPlaceModelParams : PlacementModelBaseParams {
   public int FingerIndex;
   public Vector2 Offset;
   public bool Centrise;
   public float Speed;

   public DraggingPlaceModelParams(int index, Vector2 offset, bool centrise, float speed) {
      FingerIndex = index;
      Offset = offset;
      Centrise = centrise;
      Speed = speed;
   }
}

public class StandardDraggingPlacementModel : StandardDynamicPlacementModel {
   // acceleration of movement from offset  0 to 1
   protected float m_CentrisingFactor;
   /// <summary>
   /// Offset currently applied, eased toward Offset every frame starting from zero.
   /// </summary>
   protected Vector2 m_DragOffsetCur;
   /// <summary>
   /// Pointer position and object local position at the press; movement is measured from them.
   /// </summary>
   protected Vector2 m_StartDragPosition;
   protected Vector2 m_StartDragObjectPosition;
   protected GameObject m_DragParent;
   protected bool m_Down;
   protected Vector2 m_LastPosition;

   public override void Construct() {
      DraggingPlaceModelParams p = (m_Parameters as DraggingPlaceModelParams);
      // Session key per finger; Finalization unlocks the same key, so FingerIndex must not change
      // in between.
      m_Parent.LockBySession("Drag_Input_" + p.FingerIndex);
      Vector3 rotation = Vector3.zero;
      Vector3 scale = Vector3.one;
      Run<DynamicObject>(d => {
         rotation = d.GetDragRotation();
         scale = Vector3.one;
      });
      TweenAdaptive.Begin(GetTransform()).Stop().LocalRotation(rotation, 0.3f).LocalScale(scale, 0.3f).FinishMethod(AllTweensFinished).Go();
      FrameManager.Instance.Register("object_drag_" + GetHashCode());
   }

   protected virtual GameObject CreateDragParent(string type) {
      DraggingPlaceModelParams p = (m_Parameters as DraggingPlaceModelParams);
      // Name joins type and finger index, e.g. type "Drag_120_local_" with finger 0 gives
      // "Drag_120_local_0".
      string name = type + p.FingerIndex;
      GameObject o = new GameObject();
      o.name = name;
      o.transform.parent = DestinationManager.Instance.m_DraggingFolder;
      o.transform.localPosition = Vector3.zero;
      // The sorter is refreshed after the folder's children change, here and in DestroyDragObject.
      DestinationManager.Instance.m_DraggingFolder.GetComponent<DragObjectsSorter>().Refresh();
      return o;
   }

   public virtual string GetDragTypeString() {
      return "local_";
   }

   public override void InputActionDown(Vector2 worldPos, int index) {
      m_Down = true;
      m_LastPosition = worldPos;
      string type = "Drag_" + AdvancedTime.Instance.GetFrame() + "_" + GetDragTypeString();
      m_DragParent = CreateDragParent(type);
      GetTransform().parent = m_DragParent.transform;
      // Position relative to the new drag parent; the next line drops its z to 0.
      Vector2 dir = GetTransform().localPosition;
      GetTransform().localPosition = (Vector2)GetTransform().localPosition;
      m_StartDragPosition = worldPos;
      m_StartDragObjectPosition = dir;
      Run<InteractableObject>(c => c.ActionDown(worldPos, index));
      Run<DynamicObject>(c => c.PickSound());
      RegisterInputDragging();
   }

   protected virtual void RegisterInputDragging() {
      RegisterManager.Instance.GetComponent<DragObjectsRegistrator>().Register(GetHashCode().ToString(), this);
   }

   public override void InputActionStay(Vector2 worldPos) {
      m_LastPosition = worldPos;
      ProcessMovement(worldPos, false);
      RunChilds((PhysicsBody c) => {
         c.Refresh();
      });
      Run<InteractableObject>(c => c.ActionStay(worldPos));
      MoveCamera(worldPos);
   }
   
   public override void InputActionUp(Vector2 worldPos) {
      
      m_Down = false;
      // Finalization makes PostDrag current, which the block below then resolves.
      if (!IsDestructed()) {
         DragFinished();
      }
      Run<InteractableObject>(c => c.ActionUp(worldPos));
      Run<BehaviourModelBase>(b => {
         PlacementModelBase m2 = b.GetCurModel();
         if (m2 is StandardStandardPostDragPlacementModel post) {
            post.ResolvePostDrag();
         }
      });
      m_StartDragPosition = Vector3.zero;
   }

   protected void DragFinished() {
      Finalization();
   }

   protected virtual void DestroyDragObject() {
      if (m_DragParent != null) {
         GetTransform().parent = null;
         GameObjectHelper.Destroy(m_DragParent);
         DestinationManager.Instance.m_DraggingFolder.GetComponent<DragObjectsSorter>().Refresh();
         m_DragParent = null;
      }
   }

   /// <summary>
   /// The drag parent is destroyed first, leaving the object unparented before PostDrag takes over.
   /// </summary>
   protected virtual void Finalization() {
      DestroyDragObject();
      DraggingPlaceModelParams p = (m_Parameters as DraggingPlaceModelParams);
      m_Parent.UnLockBySession("Drag_Input_" + p.FingerIndex);
      Run<BehaviourModelBase>(c => c.CreatePlacementModel("PostDrag"));
   }
   
   protected virtual void MoveCamera(Vector3 worldPos) {
      Vector3 viewport = CameraControll.Instance.GetCamera().WorldToViewportPoint(worldPos);
      CameraControll.Instance.ProcessDragToEgdes(viewport);
   }

   /// <summary>
   /// The target is the start object position plus pointer travel, blended toward the pointer
   /// itself by m_CentrisingFactor, minus the eased offset. E.g. start (0,0), pointer from (1,1) to
   /// (3,1), factor 0.5 and offset 0 give 0.5×(2,0) + 0.5×(3,1) = (2.5,0.5).
   /// </summary>
   protected virtual void ProcessMovement(Vector3 mousePosition, bool instant) {
      DraggingPlaceModelParams dp = (m_Parameters as DraggingPlaceModelParams);
      if (dp.Centrise) {
         if (instant) {
            m_CentrisingFactor = 1.0f;
         } else {
            // Factor rises by 3 per second, reaching 1 after about a third of a second; without
            // Centrise it is left unchanged.
            m_CentrisingFactor = Mathf.MoveTowards(m_CentrisingFactor, 1.0f, 3.0f * Time.deltaTime);
         }
      }
      float dist = Vector2.Distance(m_DragOffsetCur, dp.Offset);
      // Step is 10 × gap × deltaTime, e.g. a gap of 1 at dt 0.02 closes 0.2, so it slows as it
      // nears.
      m_DragOffsetCur = Vector2.MoveTowards(m_DragOffsetCur, dp.Offset, 10.0f * dist * Time.deltaTime);
      Vector2 diff = (Vector2)mousePosition - m_StartDragPosition;
      Vector2 pos = m_StartDragObjectPosition + diff;
      pos = (1.0f - m_CentrisingFactor) * pos + m_CentrisingFactor * (Vector2)mousePosition;
      pos -= m_DragOffsetCur;
      Transform tr = GetTransform();
      Vector2 cur = tr.localPosition;
      if (instant) {
         tr.localPosition = pos;
      } else {
         // Capped at Speed units per second, so a fast pointer leaves the object trailing.
         tr.localPosition = Vector3.MoveTowards(cur, pos, dp.Speed * Time.deltaTime);
      }
   }

   public override void InstantFinalization() {
      // Without a parent, the exception is only logged and nothing is finalized.
      if (m_Parent == null) {
         AnalyticsManager.LogException(new Exception("Instant finalization parent == null"));
         return;
      }
      // A press still active is released at the last known position, so interactables get a
      // matching ActionUp.
      if (m_Down) {
         Run<InteractableObject>(c => c.ActionUp(m_LastPosition));
         m_Down = false;
      }
      TweenAdaptive.Begin(GetTransform()).Stop();
      Finalization();
      // Finalization made PostDrag current; it is finalized immediately too.
      PlacementModelBase m = m_Parent.GetCurModel();
      m?.InstantFinalization();
   }

   public override void Destruct() {
      base.Destruct();
      DestroyDragObject();
      // Keys use GetHashCode, matching those registered in Construct and RegisterInputDragging.
      RegisterManager.Instance.GetComponent<DragObjectsRegistrator>().Unregister(GetHashCode().ToString());
      FrameManager.Instance.Unregister("object_drag_" + GetHashCode());
   }

   /// <summary>
   /// Shifts the local position in x and y only, keeping z.
   /// </summary>
   public virtual void Displace(Vector2 displace) {
      Transform tr = GetTransform();
      Vector3 pos = tr.localPosition;
      pos.x += displace.x;
      pos.y += displace.y;
      tr.localPosition = pos;
   }

   protected override void AllTweensFinished() {
      // Runs when the Construct tween ends: polygons are converted, then child bodies are
      // refreshed.
      AdvancedMonoBehaviour.StaticRunChilds(GetTransform(), (PhysicsPolygon b) => b.ConvertPolygon(), false);
      AdvancedMonoBehaviour.StaticRunChilds(GetTransform(), (PhysicsBody b) => b.Refresh(), false);
   }
}
