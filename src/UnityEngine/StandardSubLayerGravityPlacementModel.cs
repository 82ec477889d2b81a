/*
 * Drops an object onto a ground sub-layer. Construct takes the target from the final position and
 * the rotation from the object's idle rotation, then applies any GroundSubLayerComponent
 * adjustments. It adds a random tilt for non-characters, reparents the object, registers ordering
 * and tweens toward the target. When the tween finishes, the layer's drop sound and particles play
 * before Finalization. An instant finish writes the end state and also instantly finishes the next
 * model.
 */
using System;
using UnityEngine.Assertions;

namespace UnityEngine
{
    public class StandardSubLayerGravityPlacementModelParams : PlacementModelBaseParams
    {
        public GravityManager.GravityFinalPosition Position;
    }
    public class StandardSubLayerGravityPlacementModel : StandardGravityPlacementModel
    {
        protected GroundSubLayer        m_Layer; 
        
        public override void Construct()
        {
            var p = (StandardSubLayerGravityPlacementModelParams) m_Parameters;
            var finalPosition = p.Position;

            if (p.Position.Collider != null)
            {
                // Left null when the final position has no collider, and DoEffects then plays
                // nothing.
                m_Layer = p.Position.Collider.GetComponent<GroundSubLayer>();
            }
            
            m_Position = finalPosition.Position;
            m_Rotation = GetTransform().GetComponent<DynamicObject>().GetIdleRotation();
            
            // If more than one such component runs, their displacements add up and the last
            // rotation wins.
            this.Run<GroundSubLayerComponent>(slc =>
            {
                m_Position += slc.GetPositionDisplacement();
                m_Rotation = slc.GetRotation();
            });
            
            if (m_Parent.GetComponent<CharacterBase>() == null)
            {
                // Characters keep the exact rotation; other objects get a z tilt between -10 and
                // 10 degrees.
                m_Rotation += new Vector3(0, 0, Random.Range(-10.0f, 10.0f));
            }

            GetTransform().parent = finalPosition.Parent;
            
            var dp = m_Parent.GetComponent<DynamicPosition>();
            
            dp.RegisterToOrdering();
            
            // Vector2.Distance ignores z. A 5-unit drop lasts 0.5 s, while a 0.3-unit drop gives
            // 0.03 and is raised to the 0.1 s floor.
            var newTime = Mathf.Max(Vector2.Distance(GetTransform().position, m_Position) / 10f , 0.1f);
            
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
                // The particles spawn one unit toward the camera in z from the target, plus the
                // layer's offset.
                ParticleManager.CreateEffect(m_Layer.GetDropParticles(), m_Position + new Vector3(0, 0, -1) + m_Layer.GetDropParticlesOffset(), 2f);
            }
        }
        
        public override void InstantFinalization()
        {
            TweenAdaptive.Begin(GetTransform()).Stop();
            var finalPosition =
                GetTransform().GetComponent<DynamicObject>();
            
            // The final point goes through DynamicPosition rather than straight to the transform.
            m_Parent.GetComponent<DynamicPosition>().SetGamePosition(m_Position);
            GetTransform().localEulerAngles = m_Rotation;
            GetTransform().localScale = ShrinkMul;
            Finalization();
            // The model requested during Finalization, if any, is finished at once too.
            PlacementModelBase pm = m_Parent.GetCurModel();
            if (pm != null)
                pm.InstantFinalization();
        }

    }
    
}
