/*
 * Tracks which clothes id a character wears and delegates applying it to ClothesManager. Init,
 * ResetState and ApplyState set the id without dropping the previous item. During gameplay, a
 * change first spawns the previously worn item as a new dynamic object near the character and
 * force-unmounts it onto that floor. The component also owns a skirt mesh and material, destroying
 * the old pair when they are replaced and when the component is destroyed.
 */
using UnityEngine;

public class CharacterClothes : InteractableObject
{
    /// <summary>
    /// -1 means no clothes.
    /// </summary>
    protected int m_ClothesId = -1;
    protected Mesh m_InitialMesh;
    protected Mesh m_SkirtMesh;
    protected Material m_SkirtMaterial;
    protected GameObject m_ClothesGameObject;

    protected override void Init()
    {
        this.Run<Character>(c => ApplyClothes(c.Parameters().m_InitialClothesID, false));
    }

    /// <summary>
    /// Instantiates the prefab for the current id, gives it a freshly generated id built from its
    /// truncated name, shows it in packed form, and places it on the floor through a forced-unmount
    /// placement model.
    /// </summary>
    protected void RemoveClothes()
    {
        PrepareClothesPrefab();
        if (m_ClothesGameObject != null)
        {
            string name = m_ClothesGameObject.GetComponent<DynamicObject>().GetId();
            name = RegistratorNamesAndIds.TruncateId(name);
            m_ClothesGameObject.GetComponent<DynamicObject>().SetId(RegistratorNamesAndIds.GenerateId(name));
            m_ClothesGameObject.SetActive(true);
            m_ClothesGameObject.GetComponent<Clothes>().EnablePackedObject(true);

            // Half a unit along world negative z from the character; the floor is looked up from
            // that point.
            Vector3 destination = transform.position - 0.5f * Vector3.forward;
            int floor = CameraControll.Instance.GetFloorByPosition(destination);
            m_ClothesGameObject.transform.parent = DestinationManager.Instance.m_FloorDynamicObjects[floor];
            m_ClothesGameObject.GetComponent<StandardDynamicBehaviourModel>().CreatePlacementModel("UnMountForced", string.Empty, new StandardForcedUnmountPlacementModelParams(destination));
            m_ClothesGameObject = null;
            m_ClothesId = -1;
        }
    }

    protected void PrepareClothesPrefab()
    {
        string name = ClothesManager.Instance.GetNameById(m_ClothesId);
        // An empty name means no prefab, so nothing is spawned and the id is not reset.
        if (name != string.Empty)
        {
            GameObject o = ClothesManager.Instance.GetObjectByName(name);
            m_ClothesGameObject = RegistratorNamesAndIds.InstantiateObject(o, transform);
        }
    }

    public bool ApplyClothes(int id, bool onGamePlay)
    {
        // Asking for the id already worn returns false and does nothing.
        if (id != m_ClothesId)
        {
            // The old item is dropped only during gameplay and only when an id of 0 or more is
            // currently worn.
            if (m_ClothesId >= 0 & onGamePlay)
            {
                RemoveClothes();
            }
            m_ClothesId = id;
            ClothesManager.Instance.ApplyClothes(this, id);
            return true;
        }
        return false;
    }

    public override StateMicroSaveData GetState()
    {
        // The id is always saved, including -1.
        return new CharacterClothesMicroSaveData() {ClothesId = m_ClothesId};
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        if (data is CharacterClothesMicroSaveData)
        {
            CharacterClothesMicroSaveData ccmsd = (CharacterClothesMicroSaveData)data;
            ApplyClothes(ccmsd.ClothesId, false);
        }
    }

    public override void ResetState()
    {
        this.Run<Character>(c => ApplyClothes(c.Parameters().m_InitialClothesID, false));
    }

    public void SetSkirtMeshAndMaterial(Mesh m, Material mat)
    {
        // The previous mesh and material are destroyed before the new ones are taken; passing
        // nulls just releases them.
        if (m_SkirtMesh != null)
        {
            Destroy(m_SkirtMesh);
            m_SkirtMesh = null;
        }
        m_SkirtMesh = m;

        if (m_SkirtMaterial != null)
        {
            Destroy(m_SkirtMaterial);
            m_SkirtMaterial = null;
        }
        m_SkirtMaterial = mat;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        SetSkirtMeshAndMaterial(null, null);
    }
}
