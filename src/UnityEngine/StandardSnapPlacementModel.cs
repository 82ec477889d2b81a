/*
 * Moves an object onto a snap point. The parameters carry the target parent, local position,
 * rotation and scale, and an optional callback. Construct locks the parent under a key built from
 * this instance's hash code, reparents the object, and tweens it to the target over 0.3 s while
 * keeping its current z. When the tweens finish, or on an instant finish, Finalization unlocks,
 * refreshes child PhysicsBody components, invokes the callback and requests an
 * "IdleAfterMountOrSnap" model.
 */
using System;
using UnityEngine.Assertions;

namespace UnityEngine
{
    public class StandardSnapPlacementModelParams : PlacementModelBaseParams
    {
        public Transform Parent = null;
        public Vector3 LocalRotation = Vector3.zero;
        public Vector3 LocalPosition = Vector3.zero;
        public Vector3 LocalScale = Vector3.zero;
        public ActionDelegate ActionFinished = null;

        public StandardSnapPlacementModelParams(Transform parent, Vector3 localPosition, Vector3 localRotation, Vector3 localScale, ActionDelegate actionFinished)
        {
            Parent = parent;
            LocalRotation = localRotation;
            LocalPosition = localPosition;
            LocalScale = localScale;
            ActionFinished = actionFinished;
        }

    }
    public class StandardSnapPlacementModel : StandardDynamicPlacementModel
    {
        public override void Construct()
        {
            m_Parent.LockBySession("Snap_" + GetHashCode());
            // The cast also accepts StandardSnapJumpyInPlacementModelParams, which derives from
            // this type.
            var p = (StandardSnapPlacementModelParams) m_Parameters;

            GetTransform().parent = p.Parent;

            TweenAdaptive.Begin(GetTransform()).
                Stop().
                LocalPosition(GameObjectHelper.SetZ(p.LocalPosition, GetTransform().localPosition.z), 0.3f).
                LocalRotation(p.LocalRotation, 0.3f).
                LocalScale(GameObjectHelper.MulVector(p.LocalScale, Vector3.one), 0.3f,true).
                FinishMethod(AllTweensFinished).
                Go();
            
        }

        protected override void AllTweensFinished()
        {
            Finalization();
            var p = (StandardSnapPlacementModelParams) m_Parameters;
            GetTransform().localPosition = p.LocalPosition;
        }

        protected void Finalization()
        {
            // The key is rebuilt from the same hash code, so it releases the lock taken in
            // Construct.
            m_Parent.UnLockBySession("Snap_" + GetHashCode());
            this.RunChilds<PhysicsBody>(b => b.Refresh());
            var p = (StandardSnapPlacementModelParams) m_Parameters;
            if(p != null && p.ActionFinished != null)
                p.ActionFinished();

            // Requested last, after the callback, so the callback runs while this model is still
            // in effect.
            this.Run<BehaviourModelBase>(c => c.CreatePlacementModel("IdleAfterMountOrSnap", String.Empty));
        }

        public override void InstantFinalization()
        {
            // An exception at any step ends the remaining steps without reaching the caller, so
            // Finalization may not run.
            try
            {
                // Tweens are stopped before the direct writes so they cannot overwrite the final
                // values.
                TweenAdaptive.Begin(GetTransform()).Stop();
                var p = (StandardSnapPlacementModelParams)m_Parameters;
                GetTransform().localPosition = p.LocalPosition;
                GetTransform().localEulerAngles = p.LocalRotation;
                GetTransform().localScale = GameObjectHelper.MulVector(p.LocalScale, Vector3.one);
                Finalization();
            }
            catch (Exception)
            {
                
            }
        }
    }
}
