/*
 * Clothing item that can be mounted on a character. A successful mount applies the clothes through
 * CharacterClothes and then destroys the item. If the clothes are not applied, the item is sent
 * back by a forced unmount. Its id is looked up by the truncated name of its parent object.
 */
using UnityEngine;

public class Clothes : Mount
{
    [SerializeField] protected GameObject m_PackedObject;
    [SerializeField] protected GameObject m_UnpackedObject;

    /// <summary>
    /// The packed and unpacked objects are always shown opposite to each other.
    /// </summary>
    public void EnablePackedObject(bool e)
    {
        if (m_PackedObject != null)
            m_PackedObject.SetActive(e);
        if (m_UnpackedObject != null)
            m_UnpackedObject.SetActive(!e);
    }

    protected int GetClothesId()
    {
        return ClothesManager.Instance.GetIdByName(RegistratorNamesAndIds.TruncateId(GetParentObject().GetId()));
    }

    public override bool CanBeMounted(CharacterTrigger ct)
    {
        // A negative id means the name is not registered clothing.
        return GetClothesId() >= 0 && ct.GetParentCharacter().GetComponent<CharacterClothes>() != null;
    }

    public override void OnMounted(CharacterTrigger trigger)
    {
        bool applied = false;
        int id = GetClothesId();
        // applied stays false if the character has no CharacterClothes.
        trigger.GetParentCharacter().Run<CharacterClothes>(c => applied = c.ApplyClothes(id, true));
        // The item is unmounted whatever the outcome.
        trigger.UnMount(this);

        if (applied)
        {
            PlayEffects(trigger);
            trigger.PlayEffects(this);
            GameObjectHelper.Destroy(GetParentObject().gameObject);
        }
        else
        {
            Vector3 destination = GetParentObject().transform.position;
            // The forced unmount's destination is the item's current position.
            Run<BehaviourModelBase>(m => m.CreatePlacementModel("UnMountForced", string.Empty, new StandardForcedUnmountPlacementModelParams(destination)));
        }
    }
}
