/*
 * Base types for placement models and their parameters. A model holds parameters and a parent
 * BehaviourModelBase given through setters. It reaches the parent's transform and component
 * runners, receives input and per-frame callbacks through virtual hooks, and records when it is
 * destructed. SetProcessing attaches a PlacementUpdate that routes Unity's frame callbacks into
 * the model's virtual FixedUpdate, Update and LateUpdate.
 */
using System;
using UnityEngine.Assertions;

namespace UnityEngine
{
    public class PlacementModelBaseParams
    {
    }
    public class PlacementModelBase
    {
        /// <summary>
        /// Unit scale; the gravity models tween to it and set it as their final local scale.
        /// </summary>
        public static readonly Vector3    ShrinkMul = new Vector3(1f, 1f, 1f);

        protected              PlacementModelBaseParams m_Parameters;
        protected              PlacementModelBaseParams m_CtrParameters;
        /// <summary>
        /// Every helper below dereferences this, so SetParent must come before any of them.
        /// </summary>
        protected              BehaviourModelBase       m_Parent;
        protected              bool                     m_Destructed = false;


        #region interface

        public void SetParameters(PlacementModelBaseParams parameters)
        {
            m_Parameters = parameters;
        }

        public void SetCtrParameters(PlacementModelBaseParams parameters)
        {
            m_CtrParameters = parameters;
        }

        public void SetParent(BehaviourModelBase parent)
        {
            m_Parent = parent;
        }

        #endregion

        #region AdvMono shotcuts

        public void Run<T>(ComponentRunnerDelegate<T>.Run f) where T : MonoBehaviour
        {
            m_Parent.Run<T>(f);
        }

        public void RunChilds<T>(ComponentRunnerDelegate<T>.Run f) where T : MonoBehaviour
        {
            m_Parent.RunChilds(f);
        }

        #endregion

        public Transform GetTransform()
        {
            return m_Parent.transform;
        }

        #region function

        public virtual void Construct()
        {
        }

        public virtual void InputActionDown(Vector2 worldPos, int index)
        {
        }

        public virtual void InputActionStay(Vector2 worldPos)
        {
        }

        public virtual void InputActionUp(Vector2 worldPos)
        {
        }

        public virtual void InstantFinalization()
        {
        }

        /// <summary>
        /// The default state is an empty string, and the default ApplyState ignores its input.
        /// </summary>
        public virtual string GetState()
        {
            return string.Empty;
        }

        public virtual void ApplyState(string state)
        {
        }

        public virtual void RefreshActionAnimation()
        {
        }

        public virtual void   FixedUpdate()
        {
        }

        public virtual void   Update()
        {
        }

        public virtual void   LateUpdate()
        {
        }

        public virtual void Destruct()
        {
            // Subclasses that override this call base.Destruct so the flag is still set.
            m_Destructed = true;
        }

        public bool IsDestructed()
        {
            return m_Destructed;
        }
        #endregion
        
        protected
        Vector3
        SetZet(Vector3 p, float z)
        {
            // Vector3 is a struct, so only the local copy changes; the caller's vector is
            // untouched.
            p.z = z;
            return p;
        }

        public virtual bool ByPassToCamera()
        {
            return false;
        }

        protected void SetProcessing(bool p)
        {
            // Delegates are cleared before the destroy because Object.Destroy takes effect only at
            // the end of the frame, and the old component could otherwise still call into this
            // model.
            AdvancedMonoBehaviour.StaticRun<PlacementUpdate>(GetTransform(), u => u.Set(null, null, null));
            AdvancedMonoBehaviour.StaticRun<PlacementUpdate>(GetTransform(), u => Object.Destroy(u));

            if (p)
            {
                // The method groups bind to this instance, so the overrides of the concrete model
                // are the ones called each frame.
                GetTransform().gameObject.AddComponent<PlacementUpdate>().Set(
                                                                              FixedUpdate, Update, LateUpdate);
            }
        }
    }
}
