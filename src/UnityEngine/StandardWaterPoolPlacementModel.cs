/*
 * Drops an object into a water pool. Construct picks a target depending on what falls: characters,
 * or a drill carrying one, but never a BabyBehaviourModel, are shown sunk by the layer's
 * displacement, or 0.3 units lower when there is no layer. Other objects rest with their bottom on
 * the top edge of the polygon collider. The object is reparented, registered for ordering and
 * tweened there, then drop effects play and Finalization picks the next idle model.
 */
using System;
using UnityEngine.Assertions;

namespace UnityEngine
{
    public class StandardWaterPoolPlacementModel : StandardGravityPlacementModel
    {
        protected GroundSubLayer m_Layer;
        protected Vector3        m_LayerPosition;

        public override void Construct()
        {
            var p = (StandardSubLayerGravityPlacementModelParams) m_Parameters;
            if (p.Position.Collider != null)
            {
                m_Layer = p.Position.Collider.GetComponent<GroundSubLayer>();
            }

            var finalPosition = p.Position;
            // The collider point is kept apart from the target because the drop particles spawn
            // there.
            m_LayerPosition = finalPosition.ColliderPosition;

            // A drill counts as a character only while GetCharacter returns one.
            var isDrillInORBA = m_Parent is DrillBehaviourModel drill && drill.GetCharacter() != null;
            
            // A baby is excluded even when it has a CharacterBase.
            if ((m_Parent.GetComponent<CharacterBase>() != null || isDrillInORBA) && !(m_Parent is BabyBehaviourModel))
            {
                if (m_Layer != null)
                {
                    m_Position = finalPosition.Position + m_Layer.GetCharacterDrawnDisplacement();
                }
                else
                {
                    m_Position = finalPosition.Position - Vector3.up * 0.3f;
                }
            }
            else
            {
                // The explicit cast throws for a collider of another type; a null collider stays
                // null and leaves m_Position as it was.
                var col = (PolygonCollider2D) p.Position.Collider;
                if (col != null)
                {
                    m_Position = finalPosition.Position;
                    // For example, a collider at y 1 whose polygon top is 0.5 above it, with an
                    // object bottom offset of 0.2, gives y = 1.3.
                    m_Position.y = col.transform.position.y + Utility.Extensions.GetPolygonColliderMaxY(col) - m_Parent.GetComponent<ObjectBottom>().GetOffset().y;
                }
            }

            GetTransform().parent = finalPosition.Parent;

            var dp = m_Parent.GetComponent<DynamicPosition>();

            dp.RegisterToOrdering();

            // Vector2.Distance ignores z; the time is distance divided by 10 with a floor of 0.1
            // s.
            var newTime = Mathf.Max(Vector2.Distance(GetTransform().position, m_Position) / 10f, 0.1f);


            TweenAdaptive.Begin(GetTransform()).
                Stop().
                Position(m_Position, newTime, dp).
                PositionVelocity(2).
                LocalRotation(m_Rotation, newTime).
                LocalScale(ShrinkMul, newTime, true).
                FinishMethod(AllTweensFinished).
                Go();
        }

        protected override void AllTweensFinished()

        {
            DoEffects();
            Finalization();
        }

        protected void DoEffects()
        {
            if (m_Layer != null)
            {
                SoundManager.Instance.CreateAudio(m_Layer.GetDropSound(), 0, false, GetTransform());
                // The particles appear at the collider point, at the object's current z, plus the
                // layer's offset.
                ParticleManager.CreateEffect(m_Layer.GetDropParticles(),
                                             GameObjectHelper.SetZ(m_LayerPosition, GetTransform().position.z) + m_Layer.GetDropParticlesOffset(),
                                             2f);
            }
        }

        protected override void Finalization()
        {
            // The key must match the one used when the lock was taken, including this object's
            // string form and hash code.
            m_Parent.UnLockBySession("Gravity_" + this + "_" + GetHashCode());
            this.RunChilds<PhysicsBody>(c => c.Refresh());
            // Only a CharacterBase goes to "IdleGround"; a drill carrying a character has none, so
            // it goes to "IdleInWater".
            if (m_Parent.GetComponent<CharacterBase>() != null)
            {
                m_Parent.CreatePlacementModel("IdleGround", String.Empty);
            }
            else
            {
                m_Parent.CreatePlacementModel("IdleInWater", String.Empty);
            }
        }
        
        public override void InstantFinalization()
        {
            TweenAdaptive.Begin(GetTransform()).Stop(); 
            var finalPosition =
                GetTransform().GetComponent<DynamicObject>();
            
            // The end state is written directly, and afterwards the model requested by
            // Finalization, if any, is also finished at once.
            m_Parent.GetComponent<DynamicPosition>().SetGamePosition(m_Position);
            GetTransform().localEulerAngles = m_Rotation;
            GetTransform().localScale = ShrinkMul;
            Finalization();
            PlacementModelBase pm = m_Parent.GetCurModel();
            if (pm != null)
                pm.InstantFinalization();
        }

    }
}
