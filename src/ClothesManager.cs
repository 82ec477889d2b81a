/*
 * Gives a character the clothes look stored at a given index in the data asset. It sets sprites,
 * local transforms and mirroring on the skeleton parts, and sets up the body skin material from
 * the breast sprite. For a skirt it clones a template mesh and material and remaps the UVs into
 * the skirt sprite's area of its texture. GetNameById and GetIdByName convert between an index and
 * a clothes name. When a name is not found, GetIdByName returns int.MinValue, and GetNameById maps
 * any negative id back to an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ClothesManager : AdvancedMonoBehaviour
{
    #region Instance
    public static ClothesManager Instance;

    void Awake()
    {
        InstanceStart(ref Instance);
    }

    void OnDestroy()
    {
        InstanceStop(ref Instance);
    }
    #endregion

    /// <summary>
    /// Data asset whose m_Clothes list is the table that every id in this class indexes.
    /// </summary>
    [SerializeField]
    public DataClothesManager m_Clothes;
    [SerializeField]
    public List<GameObject> m_ClothesList = new List<GameObject>();

    /// <summary>
    /// Full body textures for the skin material; each clothes entry's m_UseNarrowBody picks one of
    /// the two.
    /// </summary>
    [SerializeField]
    protected Texture2D m_WideBodyTexture;
    [SerializeField]
    protected Texture2D m_NarrowBodyTexture;
    /// <summary>
    /// Template mesh and material for the skirt; ApplyClothes works on clones, so the assets
    /// themselves stay unchanged.
    /// </summary>
    [SerializeField]
    protected Mesh m_InitialMesh;
    [SerializeField]
    protected Material m_InitialMaterial;

    /// <summary>
    /// An id past the end of the list falls back to entry 0, so with 5 entries an id of 9 applies
    /// entry 0. The three nested Run callbacks give the body its CharacterClothes, Character and
    /// CharacterScelet values.
    /// </summary>
    public void ApplyClothes(CharacterClothes c, int id)
    {
        if (id >= m_Clothes.m_Clothes.Count)
            id = 0;
        DataClothes clothes = m_Clothes.m_Clothes[id];
        c.Run<CharacterClothes>(delegate (CharacterClothes characterClothes)
        {
            c.Run<Character>(delegate (Character character)
            {
                c.Run<CharacterScelet>(delegate (CharacterScelet scelet)
                {
                    // Dwarves get their lower body sprite widened in x by SetTransform's 1.23
                    // factor.
                    bool isDwarf = character is CharacterDwarf;
                    // An empty path keeps the body sprite's current parent; otherwise it is moved
                    // under "Scaler/Model/" plus the path.
                    if (clothes.m_BodyParentPath != "")
                        scelet.m_BodySprite.SetParent(scelet.transform.Find("Scaler/Model/" + clothes.m_BodyParentPath));
                    SetTransform(scelet.m_BodySprite, clothes.m_BodyUpper, clothes.m_UpperBodySprite, false, null, false);
                    SetTransform(scelet.m_BodyCoat, clothes.m_Cape, clothes.m_CapeSprite, false, null, false);
                    // Renderer.material gives this renderer its own material instance, so the
                    // texture settings below affect only this character.
                    Material m = scelet.m_BodySkin.GetComponent<Renderer>().material;
                    if (clothes.m_BreastSprite != null)
                    {
                        Vector2 min, max;
                        // The sprite rect becomes 0..1 UVs used as offset and tiling. For a
                        // 256x512 rect at (256,0) on a 1024x1024 texture, min is (0.25,0) and max
                        // is (0.5,0.5), so the tiling is (0.25,0.5).
                        GetSpriteMinMaxUvs(clothes.m_BreastSprite, out min, out max);
                        SetupTexture(m, clothes.m_BreastSprite.texture, "_UpperTexture", min, max - min);
                        // The body texture is used whole, with zero offset and unit tiling.
                        SetupTexture(m, clothes.m_UseNarrowBody ? m_NarrowBodyTexture : m_WideBodyTexture, "_BodyTexture", Vector2.zero, Vector2.one);
                        scelet.m_BodySkin.gameObject.SetActive(true);
                    }
                    else
                        scelet.m_BodySkin.gameObject.SetActive(false);
                    SetTransform(scelet.m_BodySprite2, clothes.m_BodyLower, clothes.m_LowerBodySprite, false, null, isDwarf);
                    // Left and right limbs share the same segment sprites. Right limbs are never
                    // flipped, and left ones flip when m_MirrorSprites is set. Each scelet bone
                    // passed last has its own renderer hidden when that part's m_HideUnder is
                    // true.
                    SetTransform(scelet.m_LegRightSprite1, clothes.m_LegRight1, clothes.m_Leg1Sprite, false, scelet.m_LegR1, false);
                    SetTransform(scelet.m_LegRightSprite2, clothes.m_LegRight2, clothes.m_Leg2Sprite, false, scelet.m_LegR2, false);
                    SetTransform(scelet.m_LegRightSprite3, clothes.m_LegRight3, clothes.m_Leg3Sprite, false, scelet.m_LegR3, false);
                    SetTransform(scelet.m_LegLeftSprite1, clothes.m_LegLeft1, clothes.m_Leg1Sprite, clothes.m_MirrorSprites, scelet.m_LegL1, false);
                    SetTransform(scelet.m_LegLeftSprite2, clothes.m_LegLeft2, clothes.m_Leg2Sprite, clothes.m_MirrorSprites, scelet.m_LegL2, false);
                    SetTransform(scelet.m_LegLeftSprite3, clothes.m_LegLeft3, clothes.m_Leg3Sprite, clothes.m_MirrorSprites, scelet.m_LegL3, false);
                    SetTransform(scelet.m_ArmRightSprite1, clothes.m_ArmRight1, clothes.m_Arm1Sprite, false, scelet.m_ArmR1, false);
                    SetTransform(scelet.m_ArmRightSprite2, clothes.m_ArmRight2, clothes.m_Arm2Sprite, false, scelet.m_ArmR2, false);
                    // The hand segment goes through SetTransformHand, which moves the sprite's
                    // parent rather than the sprite itself.
                    SetTransformHand(scelet.m_ArmRightSprite3, clothes.m_ArmRight3, clothes.m_Arm3Sprite, false, scelet.m_ArmRHand);
                    SetTransform(scelet.m_ArmLeftSprite1, clothes.m_ArmLeft1, clothes.m_Arm1Sprite, clothes.m_MirrorSprites, scelet.m_ArmL1, false);
                    SetTransform(scelet.m_ArmLeftSprite2, clothes.m_ArmLeft2, clothes.m_Arm2Sprite, clothes.m_MirrorSprites, scelet.m_ArmL2, false);
                    SetTransformHand(scelet.m_ArmLeftSprite3, clothes.m_ArmLeft3, clothes.m_Arm3Sprite, clothes.m_MirrorSprites, scelet.m_ArmLHand);

                    scelet.m_Skirt.gameObject.SetActive(clothes.m_SkirtSprite != null);
                    SkinnedMeshRenderer skirtRenderer = scelet.m_Skirt.GetComponent<SkinnedMeshRenderer>();
                    if (clothes.m_SkirtSprite != null)
                    {
                        // Clones are needed because the UVs and texture are rewritten per
                        // character below.
                        Mesh mesh = Instantiate(m_InitialMesh);
                        Material material = Instantiate(m_InitialMaterial);
                        characterClothes.SetSkirtMeshAndMaterial(mesh, material);
                        Rect textureRect = clothes.m_SkirtSprite.textureRect;
                        int textureWidth = clothes.m_SkirtSprite.texture.width;
                        int textureHeight = clothes.m_SkirtSprite.texture.height;
                        // The sprite rect is converted to 0..1 UV space. For a 512x512 texture
                        // with a 128x128 rect at (128,256), xMin is 0.25, yMin is 0.5 and both
                        // sizes are 0.25.
                        float xMin = textureRect.min.x / textureWidth;
                        float yMin = textureRect.min.y / textureHeight;
                        float xSize = textureRect.width / textureWidth;
                        float ySize = textureRect.height / textureHeight;
                        var uvs = mesh.uv;
                        var initialUvs = m_InitialMesh.uv;
                        // Each template UV in 0..1 is squeezed into the sprite rect. With the
                        // numbers above, template UV (1,0.5) becomes (0.5,0.625). The clone has
                        // the template's vertex count, so the two arrays line up.
                        for (int i = 0; i < uvs.Length; i++)
                        {
                            uvs[i].x = xMin + xSize * initialUvs[i].x;
                            uvs[i].y = yMin + ySize * initialUvs[i].y;
                        }
                        mesh.uv = uvs;
                        material.mainTexture = clothes.m_SkirtSprite.texture;
                        skirtRenderer.sharedMaterial = material;
                        skirtRenderer.sharedMesh = mesh;
                    }
                    else
                    {
                        // Without a skirt, the renderer's mesh is cleared and the CharacterClothes
                        // gets nulls in place of the clones.
                        skirtRenderer.sharedMesh = null;
                        characterClothes.SetSkirtMeshAndMaterial(null, null);
                    }
                });
            });
        });
    }

    /// <summary>
    /// Only negative ids are caught here; non-negative ids index the list directly.
    /// </summary>
    public string GetNameById(int id)
    {
        if (id >= 0)
            return m_Clothes.m_Clothes[id].m_ClothesName;
        else
            return string.Empty;
    }

    public int GetIdByName(string name)
    {
        for (int i = 0; i < m_Clothes.m_Clothes.Count; i++)
            if (m_Clothes.m_Clothes[i].m_ClothesName == name)
                return i;
        // int.MinValue marks a name that matches no entry, and GetNameById turns it back into an
        // empty string.
        return int.MinValue;
    }

    public GameObject GetObjectByName(string cName)
    {
        // Searches the data asset's object list, not this component's m_ClothesList, and returns
        // null when no object has that name.
        return m_Clothes.m_ClothesList.FirstOrDefault(x => x.name == cName);
    }

    /// <summary>
    /// Texture, offset and scale are all written under the same shader property name.
    /// </summary>
    protected void SetupTexture(Material material, Texture texture, string materialTextureName, Vector2 offset, Vector2 tiling)
    {
        material.SetTexture(materialTextureName, texture);
        material.SetTextureOffset(materialTextureName, offset);
        material.SetTextureScale(materialTextureName, tiling);
    }

    protected void GetSpriteMinMaxUvs(Sprite sprite, out Vector2 min, out Vector2 max)
    {
        Rect textureRect = sprite.textureRect;
        min = textureRect.min;
        max = textureRect.max;
        float textureWidth = sprite.texture.width;
        float textureHeight = sprite.texture.height;
        min.x /= textureWidth;
        min.y /= textureHeight;
        max.x /= textureWidth;
        max.y /= textureHeight;
    }

    /// <summary>
    /// Does nothing when prm is null. The back renderer is still handled when destination is null.
    /// Position goes to the destination's parent, while rotation and scale go to the destination.
    /// </summary>
    protected void SetTransformHand(Transform destination, TransformStruct prm, Sprite source, bool mirrorSprite, Transform backTransform = null)
    {
        if (prm != null)
        {
            if (destination != null)
            {
                destination.gameObject.SetActive(source != null);
                destination.GetComponent<SpriteRenderer>().sprite = source;
                destination.parent.localPosition = prm.m_Position;
                destination.localEulerAngles = prm.m_Rotation;
                destination.localScale = prm.m_Scale;
            }
            if (backTransform != null)
            {
                var tmpRenderer = backTransform.GetComponent<SpriteRenderer>();
                if (tmpRenderer != null)
                    tmpRenderer.enabled = !prm.m_HideUnder;
            }
        }
    }

    /// <summary>
    /// A null prm or destination skips everything, including the back renderer. The part is hidden
    /// when the sprite is null.
    /// </summary>
    protected void SetTransform(Transform destination, TransformStruct prm, Sprite source, bool mirrorSprite, Transform backTransform = null, bool isDwarf = false)
    {
        if (prm != null && destination != null)
        {
            destination.gameObject.SetActive(source != null);
            SpriteRenderer rend = destination.GetComponent<SpriteRenderer>();
            rend.sprite = source;
            rend.flipX = mirrorSprite;
            destination.localPosition = prm.m_Position;
            destination.localEulerAngles = prm.m_Rotation;
            // Only x is widened for dwarves: a scale of (-1,1,1) becomes (-1.23,1,1), so the flip
            // sign is kept.
            if (isDwarf)
                destination.localScale = new Vector3(prm.m_Scale.x * 1.23f, prm.m_Scale.y, prm.m_Scale.z);
            else
                destination.localScale = prm.m_Scale;
            if (backTransform != null)
            {
                var tmpRenderer = backTransform.GetComponent<SpriteRenderer>();
                if (tmpRenderer != null)
                    tmpRenderer.enabled = !prm.m_HideUnder;
            }
        }
    }
}
