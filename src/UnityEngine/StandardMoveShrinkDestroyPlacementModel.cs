/*
 * Moves an object to a target under a new parent while shrinking it, then destroys it. Construct
 * locks the parent under a key built from this instance's hash code, reparents the object, and
 * tweens it to the target position at its current z. The tween also turns it to the target
 * rotation and scales it to 0.05 over 0.3 s. Finishing, by tween or instantly, invokes the
 * optional end callback and then destroys the GameObject.
 */
using UnityEngine.Assertions;

namespace UnityEngine
{
    public class StandardMoveShrinkDestroyPlacementModelParams : PlacementModelBaseParams
    {
        public Transform Parent = null;
        public ActionDelegate ActionEndDelegate = null;
        public Vector3 m_Position;
        public Vector3 m_Rotation;

        public StandardMoveShrinkDestroyPlacementModelParams(Transform parent, Vector3 position, Vector3 rotation, ActionDelegate actionEndDelegate)
        {
            Parent = parent;
            ActionEndDelegate = actionEndDelegate;
            m_Position = position;
            m_Rotation = rotation;
        }

    }
    public class StandardMoveShrinkDestroyPlacementModel : StandardDynamicPlacementModel
    {
        public override void Construct()
        {
            m_Parent.LockBySession("Destroy_" + GetHashCode());
            var p = (StandardMoveShrinkDestroyPlacementModelParams) m_Parameters;

            GetTransform().parent = p.Parent;

            // The current z is written into the parameter object itself, so the later position
            // reset in AllTweensFinished uses the same z.
            p.m_Position.z = GetTransform().localPosition.z;
            
            TweenAdaptive.Begin(GetTransform()).
                Stop().
                LocalPosition(p.m_Position, 0.3f).
                LocalRotation(p.m_Rotation, 0.3f).
                LocalScale(0.05f * Vector3.one, 0.3f, true).
                FinishMethod(AllTweensFinished).
                Go();
        }

        protected override void AllTweensFinished()
        {
            Finalization();
            var p = (StandardMoveShrinkDestroyPlacementModelParams) m_Parameters;
            // This runs after the destroy request, on the same transform.
            GetTransform().localPosition = p.m_Position;
        }

        protected void Finalization()
        {
            var p = (StandardMoveShrinkDestroyPlacementModelParams) m_Parameters;
            // Both the parameters and the callback may be null; either case skips the call.
            if(p != null && p.ActionEndDelegate != null)
                p.ActionEndDelegate();

            GameObjectHelper.Destroy(GetTransform().gameObject);
        }

        public override void InstantFinalization()
        {
            // No tween is stopped and no final transform is written; the object goes straight to
            // the callback and destruction.
            Finalization();
        }
    }
}
