/*
 * Base component for interactive objects, providing virtual press, release and drag-step hooks,
 * collider callbacks, reset, and micro-state save and load hooks. All of these hooks are empty or
 * minimal for subclasses to fill. It also tracks pressed state, finds the owning ObjectBase up the
 * hierarchy, and builds the path from that owner down to this component.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityStandardAssets.CrossPlatformInput;
using Object = System.Object;
 
public class InteractableObject : AdvancedMonoBehaviourWithInit, IDataLoader
{
    /* Interactable object is an object, that physical body can interact with.
     * Who and how interacts, is controlled by the inheritors.
     * Also, interactable object is the one, that receives remote interaction callbacks from physical body.
     * I.e. is sender and receiver of remote notifications.
     * */

    protected bool m_Pressed;
    
    protected virtual void Awake()
    {
    }

    // -----------------------------------------------------------------------------------------------------------------

    public virtual void ActionDown(Vector3 mousePosition, int index)
    {
        // IsPressed reads this flag, so subclasses that override these hooks without calling base
        // must set it themselves.
        m_Pressed = true;
    }

    public virtual void ActionUp(Vector3 mousePosition)
    {
        m_Pressed = false;
    }

    public virtual void ActionStay(Vector3 mousePosition)
    {
    }

    public bool IsPressed()
    {
        return m_Pressed;
    }

    public virtual void ColliderEnters(PhysicsBody p)
    {
    }

    public virtual void ColliderExits(PhysicsBody p)
    {
    }

    /* This method is called from remote PhysicsBody, that is able to interact in some way with other PhysicsBody.
     * This method is called on both sides of interaction.
     * */
    public virtual void ColliderInteractsOnActionUp(PhysicsBody p, bool pInitiator)
    {
    }

    public virtual void AddInteraction(Component obj, Component target, NoArgumentDelegate d, float zet)
    {
        // For each BehaviourModelBase run from obj, registers the target and delegate as a
        // post-drag alternative. This happens only when its current placement model is the
        // standard post-drag one.
        StaticRun<BehaviourModelBase>(obj.transform, bModel =>
        {
            PlacementModelBase m = bModel.GetCurModel();
            if (m is StandardStandardPostDragPlacementModel)
                ((StandardStandardPostDragPlacementModel) m).AddPostDragAlternative(target, zet, d);
        });
    }

    public virtual void ResetState()
    {
        m_Pressed = false;
    }

    public virtual void ApplyState(StateMicroSaveData data)
    {
    }

    public virtual StateMicroSaveData GetState()
    {
        // Null means there is no state to save; subclasses return a record only when they hold
        // some.
        return null;
    }

    public virtual void PreLoad()
    {
    }

    public virtual void PostLoad()
    {
    }

    public virtual void PreSave()
    {
    }

    public virtual void PostSave()
    {
    }

    
    protected virtual void OnDestroy()
    {
    }

    // -----------------------------------------------------------------------------------------------------------------
    #region core functionality

    public string GetPathToParentObjectIncludingThis(bool addObjectId = false)
    {
        // Walks up from this transform, prepending each name until it reaches the first
        // ObjectBase, which adds only its id in brackets. For Horse(ObjectBase)/Scaler/Model
        // called on Model, the result is Scaler/Model, or (id)/Scaler/Model with addObjectId.
        // Called on the owner itself, it gives an empty string or (id).
        string path = "";
        for (Transform t = transform; t != null; t = t.parent)
        {
            ObjectBase mb = t.GetComponent<ObjectBase>();
            if (mb != null)
            {
                if (addObjectId)
                    path = "(" + mb.GetId() + ")" + path;
                break;
            }
            path = "/" + t.name + path;
        }

        // Strips the leading slash that remains when no id was prepended.
        if (path.StartsWith("/"))
            path = path.Substring(1, path.Length - 1);
        return path;
    }

    public int GetSequenceIndex()
    {
        // Returns the position of this component among the InteractableObjects on the same
        // GameObject, or int.MinValue if it is not found.
        Component[] l = GetComponents(typeof(InteractableObject));
        for (int i = 0; i < l.Length; i++)
            if (l[i] == this)
                return i;
        return int.MinValue;
    }

    #endregion

    // -----------------------------------------------------------------------------------------------------------------
    #region caches and parent object

    public ObjectBase GetParentObject()
    {
        return StaticGetParentObject(transform);
    }

    public static ObjectBase StaticGetParentObject(Transform t)
    {
        // Uses the object's own ObjectBase first, otherwise the nearest parent's; returns null if
        // there is none.
        ObjectBase po = t.GetComponent<ObjectBase>();
        if (po == null)
            po = t.GetComponentInParent<ObjectBase>();
        return po;
    }

    #endregion

    // -----------------------------------------------------------------------------------------------------------------
    #region callbacks from bodies

    public virtual void AnimationKeyFrame(string key)
    {
    }

    #endregion
}
