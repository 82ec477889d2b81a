/*
 * Lets a dragged object attach to a CharacterTrigger. A press starts collision tracking from child
 * Mount bodies against MountHolder bodies, adds a broadphase simulation zone at the pointer and
 * detaches from any current trigger. Dragging moves the zone with the pointer. Release gathers
 * MountHolder collisions, tries their triggers nearest first and queues a mount interaction with
 * the first that accepts. OnMountedSilent and OnUnMounted keep the current trigger in
 * m_MountTriggerParent, and OnMounted also places the object through a MountSnap placement model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Mount : InteractableObjectWithParameters {
   /// <summary>
   /// Trigger this object is mounted on, or null when free; IsMounted reads it.
   /// </summary>
   protected CharacterTrigger m_MountTriggerParent;
   protected PhysicsSimulationZone m_SimulationZone;
   public override void ActionDown(Vector3 mousePosition, int index) {
      RunChilds((PhysicsBody b) => {
         if (b.GetBodyType() == PhysicsBodyType.Mount) {
            b.StartCollisionTracking(PhysicsBodyType.MountHolder);
         }
      });
      m_SimulationZone = PhysicsBroadphase.Instance.AddSimulationZone(new PhysicsSimulationZone(mousePosition, 2.0f, PhysicsBodyType.MountHolder));
      // A press on a mounted object detaches it before the drag starts.
      if (m_MountTriggerParent != null) {
         m_MountTriggerParent.UnMount(this, false);
      }
      base.ActionDown(mousePosition, index);
   }

   public override void ActionStay(Vector3 mousePosition) {
      // The zone is taken out of the broadphase while its position changes, then added back.
      PhysicsBroadphase.Instance.RemoveSimulationZone(m_SimulationZone);
      m_SimulationZone.SetPosition(mousePosition);
      PhysicsBroadphase.Instance.AddSimulationZone(m_SimulationZone);
      base.ActionStay(mousePosition);
   }

   public override void ActionUp(Vector3 mousePosition) {
      List<PhysicsBody> collisions = new List<PhysicsBody>();
      RunChilds((PhysicsBody b) => {
         // Only enabled Mount bodies whose root is this object are queried; their tracking stops
         // here.
         if (b.IsEnabled() && b.GetBodyType() == PhysicsBodyType.Mount && b.GetRoot() == gameObject) {
            collisions.AddRange(PhysicsBroadphase.Instance.GetCollisions(b, PhysicsBodyType.MountHolder).ToArray());
            b.StopCollisionTracking();
         }
      });
      PhysicsBroadphase.Instance.RemoveSimulationZone(m_SimulationZone);
      m_SimulationZone = null;
      if (collisions != null && collisions.Count > 0) {
         // Nearest holder first by planar distance to this object, e.g. holders at 1 and 3 units
         // are tried in that order.
         collisions.Sort((x1, x2) => {
            return Vector2.Distance(transform.position, x1.transform.position).CompareTo(Vector2.Distance(transform.position, x2.transform.position));
         });
         foreach (var collision in collisions) {
            CharacterTrigger ct = collision.GetRoot().GetComponent<CharacterTrigger>();
            // Triggers that are missing or refuse via CanMount are passed over; ones that pass
            // CanMount but fail CanBeMounted get MountImpossible, and the search goes on.
            if (ct != null && ct.CanMount(this)) {
               if (CanBeMounted(ct)) {
                  // The mount runs later through AddInteraction with the holder's z; break stops
                  // after the first accepted trigger.
                  AddInteraction(this, ct, () => ct.Mount(this), collision.transform.position.z);
                  break;
               }
               MountImpossible(ct);
            }
         }
      }
      base.ActionUp(mousePosition);
   }

   /// <summary>
   /// Subclass hook; the base accepts every trigger.
   /// </summary>
   public virtual bool CanBeMounted(CharacterTrigger ct) {
      return true;
   }

   public virtual void MountImpossible(CharacterTrigger ct) {
      
   }

   /// <summary>
   /// Each effect is skipped when its parameter is Null or 0.
   /// </summary>
   protected virtual void PlayEffects(CharacterTrigger trigger) {
      PlaySound(trigger);
      PlayParticles(trigger);
      PlayEmotion(trigger, false);
   }
   
   protected virtual void PlaySound(CharacterTrigger trigger) {
      if (Parameters().m_SoundType.m_SoundEnum != CastleSounds.Null) {
         SoundManager.Instance.CreateAudio(Parameters().m_SoundType.m_SoundEnum, 0.0f, false, transform);
      }
   }
   
   protected virtual void PlayParticles(CharacterTrigger trigger) {
      if (Parameters().m_EffectType != 0) {
         ParticleManager.CreateEffect(Parameters().m_EffectType, transform.position + new Vector3(0.0f, 0.0f, -0.1f));
      }
   }
   
   protected virtual void PlayEmotion(CharacterTrigger trigger, bool silent) {
      if (Parameters().m_Emotion != 0) {
         trigger.GetParentCharacter().Run<CharacterEmotions>(e => e.PlayExpressionDelayed(Parameters().m_Emotion, 0.15f, false, silent));
      }
   }

   public virtual void OnMounted(CharacterTrigger trigger) {
      OnMountedSilent(trigger);
      SetPlacementOnMounted(trigger);
   }

   /// <summary>
   /// mul mirrors the snap: -1 negates position.x and the whole rotation vector, and flips scale.x
   /// when m_UseMirroring is set; m_UseFlip flips scale.x once more.
   /// </summary>
   protected void SetPlacementOnMounted(CharacterTrigger trigger, float mul = 1.0f) {
      Vector3 position = GetPositionOffset(trigger);
      position += trigger.GetMountPositionOffset();
      position.x = mul * position.x;
      Vector3 rotation = mul * GetRotationOffset(trigger);
      Vector3 scale = Vector3.one;
      if (Parameters() is DataArmsUpMount armsUpMount && armsUpMount.m_UseMirroring) {
         scale.x = mul * scale.x;
      }
      if (Parameters() is DataArmsUpMount { m_UseFlip: true }) {
         scale.x = -scale.x;
      }
      Transform parent = trigger.transform;
      // Effects of both sides run from the action handed to the MountSnap params.
      Run<BehaviourModelBase>(c => c.CreatePlacementModel("MountSnap", "", new StandardMountSnapPlacementModelParams(parent, position, rotation, scale, () => {
         PlayEffects(trigger);
         trigger.PlayEffects(this);
      })));
   }

   public virtual void OnMountedSilent(CharacterTrigger trigger) {
      m_MountTriggerParent = trigger;
   }

   public virtual void OnUnMounted(CharacterTrigger ct) {
      m_MountTriggerParent = null;
   }

   public DataMount Parameters() {
      return GetConvertedParameters<DataMount>();
   }

   public bool IsMounted() {
      return m_MountTriggerParent != null;
   }

   /// <summary>
   /// A child transform named by the trigger overrides m_Position. The offset is the child's
   /// negated local position rotated by GetRotationOffset, e.g. a child at (1,0,0) with 90° about z
   /// gives (0,-1,0). An empty name or a missing child keeps the DataMount value.
   /// </summary>
   public virtual Vector3 GetPositionOffset(CharacterTrigger ct) {
      string n = ct.GetTriggerTransformName();
      Vector3 position = Parameters().m_Position;
      if (n != string.Empty) {
         Transform tr = transform.Find(n);
         if (tr != null) {
            position = - tr.localPosition;
            position = new Quaternion {eulerAngles = GetRotationOffset(ct)} * position;
         }
      }
      return position;
   }

   /// <summary>
   /// Same lookup as GetPositionOffset: the named child's local euler angles replace m_Rotation.
   /// </summary>
   public virtual Vector3 GetRotationOffset(CharacterTrigger ct) {
      string n = ct.GetTriggerTransformName();
      Vector3 rotation = Parameters().m_Rotation;
      if (n != string.Empty) {
         Transform tr = transform.Find(n);
         if (tr != null) {
            rotation = tr.localRotation.eulerAngles;
         }
      }
      return rotation;
   }

   public override void ResetState() {
      base.ResetState();
      m_MountTriggerParent = null;
   }
}
