/*
 * A snap variant whose parameters add a value In, taken from inY. Construct runs the base snap
 * setup, which locks, reparents and starts a tween. It then starts a tween chain with the same
 * targets and 0.3 s duration. When that ends, only Finalization runs, without the base's final
 * position write. An instant finish writes the full final transform before finalizing.
 */
using UnityEngine.Assertions;

namespace UnityEngine
{
    public class StandardSnapJumpyInPlacementModelParams: StandardSnapPlacementModelParams
    {
        public float In = 0;

        public StandardSnapJumpyInPlacementModelParams(Transform parent, Vector3 localPosition, Vector3 localRotation, Vector3 localScale, ActionDelegate actionFinished, float inY) : 
            base(parent, localPosition, localRotation, localScale, actionFinished)
        {
            In = inY;
        }
    }
    public class StandardSnapJumpyInPlacementModel : StandardSnapPlacementModel
    {
        public override void Construct()
        {
            // The chain below begins with Stop on the same transform, so it takes the place of the
            // tween the base just started.
            base.Construct();
            
            var p = (StandardSnapPlacementModelParams) m_Parameters;
            
            TweenAdaptive.Begin(GetTransform()).
                Stop().
                LocalPosition(GameObjectHelper.SetZ(p.LocalPosition, GetTransform().localPosition.z), 0.3f).
                LocalRotation(p.LocalRotation, 0.3f).
                LocalScale(GameObjectHelper.MulVector(p.LocalScale, Vector3.one), 0.3f, true).
                FinishMethod(AllTweensFinished).
                Go();
        }

        protected override void AllTweensFinished()
        {
            // The local position is not reset here, so z stays at the value the tween kept.
            Finalization();
        }

        public override void InstantFinalization()
        {
            TweenAdaptive.Begin(GetTransform()).Stop();
            var p = (StandardSnapPlacementModelParams) m_Parameters;
            GetTransform().localPosition = p.LocalPosition;
            GetTransform().localEulerAngles = p.LocalRotation;
            GetTransform().localScale = GameObjectHelper.MulVector(p.LocalScale, Vector3.one);
            Finalization();
        }
    }
}
