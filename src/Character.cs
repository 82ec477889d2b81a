/*
 * Applies the character data to the rig after base init. When the data enables hand and foot
 * replacement, it picks the dwarf or normal sprites and body mesh by whether this object is a
 * CharacterDwarf, then tints the skin and limbs. It always rebuilds the head from the template
 * head object. Every step reads the same data through Parameters(), and the rig work is passed as
 * callbacks to Run for the skeleton and animator components.
 */
using UnityEngine;

public class Character : CharacterBase
{
    protected override void Init()
    {
        base.Init();
        
        // Colour and dwarf swapping only happen when the data asks for replacement, but the head
        // is rebuilt in both cases.
        if (Parameters().m_ReplaceHandsAndFoots)
        {
            // The dwarf state comes from the runtime type, so a CharacterDwarf gets the dwarf
            // hands, feet and body, and any other Character gets the normal set.
            SetDwarf(this is CharacterDwarf);
            ApplyCharacterColor();
        }
        ApplyCharacterHead();
    }

    /// <summary>
    /// Hides CharacterBase.Parameters and returns the same parameters converted to the richer
    /// DataCharacter view.
    /// </summary>
    public DataCharacter Parameters()
    {
        return GetConvertedParameters<DataCharacter>();
    }

    protected void ApplyCharacterColor()
    {
        Run<CharacterScelet>(delegate (CharacterScelet s)
        {
            var dataCharacter = Parameters();

            // The body skin is optional and is tinted only when it has a Renderer. The limb
            // segments below are expected to carry a SpriteRenderer.
            if(s.m_BodySkin != null && s.m_BodySkin.GetComponent<Renderer>() != null)
                s.m_BodySkin.GetComponent<Renderer>().material.color = dataCharacter.m_BodyColor;

            s.m_LegR1.GetComponent<SpriteRenderer>().color = dataCharacter.m_BodyColor;
            s.m_LegR2.GetComponent<SpriteRenderer>().color = dataCharacter.m_BodyColor;
            s.m_LegR3.GetComponent<SpriteRenderer>().color = dataCharacter.m_BodyColor;

            s.m_LegL1.GetComponent<SpriteRenderer>().color = dataCharacter.m_BodyColor;
            s.m_LegL2.GetComponent<SpriteRenderer>().color = dataCharacter.m_BodyColor;
            s.m_LegL3.GetComponent<SpriteRenderer>().color = dataCharacter.m_BodyColor;

            s.m_ArmL1.GetComponent<SpriteRenderer>().color = dataCharacter.m_BodyColor;
            s.m_ArmL2.GetComponent<SpriteRenderer>().color = dataCharacter.m_BodyColor;
            s.m_ArmLHand.GetComponent<SpriteRenderer>().color = dataCharacter.m_BodyColor;

            s.m_ArmR1.GetComponent<SpriteRenderer>().color = dataCharacter.m_BodyColor;
            s.m_ArmR2.GetComponent<SpriteRenderer>().color = dataCharacter.m_BodyColor;
            s.m_ArmRHand.GetComponent<SpriteRenderer>().color = dataCharacter.m_BodyColor;
        });
    }
    protected virtual void ApplyCharacterHead()
    {
        // The rig must contain this exact path, because the copy steps below use the result
        // without a null check.
        var head = transform.Find("Scaler/Model/Body1/Spine1/Spine2/Spine3/Head 1");

        CopySprite(head, "Mouth");
        CopySprite(head, "Head");
        CopySprite(head, "Eyes/EyesOpen");
        CopySprite(head, "Eyes/EyesClosed");

        // The Parts children are replaced as a whole rather than matched one by one.
        CreateOtherParts(head, "Parts");
    }

    public void SetDwarf(bool value)
    {
        Run<CharacterAnimator>(delegate (CharacterAnimator s)
        {
            // The distortion layer is switched with the same flag so the animation matches the
            // short or normal body.
            s.EnableDistortionLayer(value);
        });
        Run<CharacterScelet>(delegate (CharacterScelet s)
        {
            var dataCharacter = Parameters();

            s.m_LegR3.GetComponent<SpriteRenderer>().sprite = value ? dataCharacter.m_DwarfFoot : dataCharacter.m_Foot;
            s.m_LegL3.GetComponent<SpriteRenderer>().sprite = value ? dataCharacter.m_DwarfFoot : dataCharacter.m_Foot;
            s.m_ArmLHand.GetComponent<SpriteRenderer>().sprite = value ? dataCharacter.m_DwarfHand : dataCharacter.m_Hand;
            s.m_ArmRHand.GetComponent<SpriteRenderer>().sprite = value ? dataCharacter.m_DwarfHand : dataCharacter.m_Hand;
            // Assigning sharedMesh puts the mesh asset itself on the renderer, without making a
            // per-instance copy.
            if (s.m_BodySkin != null && s.m_BodySkin.GetComponent<SkinnedMeshRenderer>() != null)
                s.m_BodySkin.GetComponent<SkinnedMeshRenderer>().sharedMesh = value ? dataCharacter.m_DwarfBody : dataCharacter.m_Body;
        });
    }

    /// <summary>
    /// Matches one head child by path against the template head. If the template lacks it, the
    /// instance's child is destroyed. If the instance lacks it, nothing changes. Otherwise the
    /// position and sprite are copied. For example, a template without "Eyes/EyesClosed" removes
    /// that object from this character.
    /// </summary>
    private void CopySprite(Transform head, string objectPath)
    {
        var original = Parameters().m_HeadObject.transform.Find(objectPath);
        var newMember = head.transform.Find(objectPath);

        if (original == null)
        {
            if (newMember != null)
            {
                GameObjectHelper.Destroy(newMember.gameObject);
            }
            return;
        }

        if (newMember == null)
        {
            return;
        }

        newMember.localPosition = original.localPosition;

        var spriteRenderer = newMember.GetComponent<SpriteRenderer>();
        // Turning the renderer on makes sure the copied sprite is visible even if it was disabled
        // before.
        spriteRenderer.enabled = true;
        spriteRenderer.sprite = original.GetComponent<SpriteRenderer>().sprite;
    }

    private void CreateOtherParts(Transform head, string objectPath)
    {
        var dataCharacter = Parameters();

        var newObject = head.transform.Find(objectPath);

        // Counting down keeps the remaining child indices valid even if a destroy detaches a child
        // at once.
        for (var i = newObject.childCount - 1; i >= 0; i--)
        {
            GameObjectHelper.Destroy(newObject.GetChild(i).gameObject);
        }

        foreach (Transform child in dataCharacter.m_HeadObject.transform.Find(objectPath))
        {
            // Each clone is parented under this head's Parts and placed at the template child's
            // local position.
            var g = Object.Instantiate(child.gameObject, head.transform.Find(objectPath));
            g.transform.localPosition = child.localPosition;
        }
    }
}
