/*
 * Spawns objects on press, cycling through a list of prefabs. Each new instance is placed at the
 * creator, given a generated id, has its bodies and interactables started, and is scaled to
 * m_InitialScale. With a finger index, the input system takes the instance as a held object;
 * otherwise it is dropped at the pointer. The next prefab index is saved and restored as
 * micro-state.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectInstanceCreator : InteractableObject
{
    [SerializeField] 
    protected List<GameObject> m_PossibleObjectsToCreate = new List<GameObject>();
    
    protected int m_Index;
    protected static int m_GlobalId;

    [SerializeField] protected float m_InitialScale = 0.05f;
    
    // -----------------------------------------------------------------------------------------------------------------
    #region interaction handlers

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        CreateObjectInstance(mousePosition, index);
    }

    protected virtual GameObject CreateObjectInstance(Vector3 mousePosition, int fingerIndex)
    {
        GameObject obj = CreateObject();

        // A non-negative finger index hands the object to the input system as if it were pressed.
        // A negative one places it directly and switches it to a post-drag placement.
        if (fingerIndex >= 0)
        {
            InputProcess.Instance.ForceObjectDown(obj, mousePosition, fingerIndex, false);
        }
        else
        {
            obj.transform.position = mousePosition;
            StaticRun<BehaviourModelBase>(obj.transform, bm => { bm.CreatePlacementModel("PostDrag"); });
        }

        return obj;
    }

    public virtual GameObject CreateObject()
    {
        var obj = CreateObject(m_Index);
        // The index moves round robin: with three prefabs it goes 0, 1, 2, 0. The list must not be
        // empty.
        m_Index = (m_Index + 1) % m_PossibleObjectsToCreate.Count;
        return obj;
    }

    public void SetPossibleObjects(List<GameObject> list)
    {
        m_PossibleObjectsToCreate = list;
    }

    protected GameObject CreateObject(int index)
    {
        return CreateObject(m_PossibleObjectsToCreate[index]);
    }

    protected virtual GameObject CreateObject(GameObject source)
    {
        var newObj = Instantiate(source, gameObject.transform.position, gameObject.transform.rotation);

        newObj.GetComponent<ObjectBase>().SetId(RegistratorNamesAndIds.GenerateId(source.name));

        // Start is invoked on the new children immediately, before the instance is returned.
        StaticRunChilds<UniversalPhysicsBody>(newObj.transform, u => { u.Start(); }, false);
        StaticRunChilds<InteractableObject>(newObj.transform, i => { i.Start(); }, false);
        newObj.transform.localScale = new Vector3(m_InitialScale, m_InitialScale, m_InitialScale);

        return newObj;
    }

    public override void ResetState()
    {
        base.ResetState();

        m_Index = 0;
    }

    public override StateMicroSaveData GetState()
    {
        // With one prefab the index is always 0, so there is nothing to save.
        if (m_PossibleObjectsToCreate.Count > 1)
            return new ObjectInstanceCreatorMicroSaveData() {Index = m_Index};
        return null;
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        if (data is ObjectInstanceCreatorMicroSaveData)
        {
            var cData = (ObjectInstanceCreatorMicroSaveData) data;
            m_Index = cData.Index;
        }
    }
    #endregion
}
