/*
 * Describes one outfit as a ScriptableObject: the sprite for each body part, plus a local
 * position, rotation, scale and hide-under flag for each part. TransformStruct holds those
 * per-part values. Its defaults encode sprite flips as a negative x scale and draw order as a
 * small z offset.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "Clothes Data", menuName = "Core/Clothes Data", order = 1)]
public class DataClothes : ScriptableObject
{
    /// <summary>
    /// Odin's "$" prefix titles the foldout with the current value of m_ClothesName.
    /// </summary>
    [FoldoutGroup("$m_ClothesName")]
    public string m_ClothesName;
    [FoldoutGroup("$m_ClothesName")]
    public int m_TexturePriority;
    /// <summary>
    /// Makes ApplyClothes pick the narrow body texture instead of the wide one.
    /// </summary>
    [FoldoutGroup("$m_ClothesName")]
    public bool m_UseNarrowBody;
    /// <summary>
    /// Flips the shared arm and leg sprites on the left side.
    /// </summary>
    [FoldoutGroup("$m_ClothesName")]
    public bool m_MirrorSprites;

    [FoldoutGroup("$m_ClothesName/Transforms")]
    public Vector3 m_SkirtPosition;
    /// <summary>
    /// A null breast sprite hides the body skin renderer entirely.
    /// </summary>
    [FoldoutGroup("$m_ClothesName")]
    public Sprite m_BreastSprite;
    [FoldoutGroup("$m_ClothesName")]
    public Sprite m_UpperBodySprite;
    [FoldoutGroup("$m_ClothesName")]
    public Sprite m_CapeSprite;

    /// <summary>
    /// Segments 1 to 3 are shared between the left and right arm, and likewise for the legs below.
    /// </summary>
    [FoldoutGroup("$m_ClothesName")]
    public Sprite m_Arm1Sprite;
    [FoldoutGroup("$m_ClothesName")]
    public Sprite m_Arm2Sprite;
    [FoldoutGroup("$m_ClothesName")]
    public Sprite m_Arm3Sprite;

    /// <summary>
    /// Empty keeps the body sprite's parent; otherwise a path relative to "Scaler/Model" on the
    /// skeleton.
    /// </summary>
    [FoldoutGroup("$m_ClothesName")]
    public string m_BodyParentPath;

    [FoldoutGroup("$m_ClothesName")]
    public Sprite m_LowerBodySprite;

    [FoldoutGroup("$m_ClothesName")]
    public Sprite m_Leg1Sprite;
    [FoldoutGroup("$m_ClothesName")]
    public Sprite m_Leg2Sprite;
    [FoldoutGroup("$m_ClothesName")]
    public Sprite m_Leg3Sprite;

    /// <summary>
    /// A null skirt sprite hides the skirt and clears its mesh.
    /// </summary>
    [FoldoutGroup("$m_ClothesName")]
    public Sprite m_SkirtSprite;

    [FoldoutGroup("$m_ClothesName/Transforms")]
    public TransformStruct m_BodyUpper = new TransformStruct(false, true);
    [FoldoutGroup("$m_ClothesName/Transforms")]
    public TransformStruct m_BodyLower = new TransformStruct(false, true);
    [FoldoutGroup("$m_ClothesName/Transforms")]
    public TransformStruct m_Cape = new TransformStruct(false, true);

    /// <summary>
    /// Right arms default to a mirrored x scale of -1 and z of -0.01. Left arms keep scale 1 with
    /// the same z.
    /// </summary>
    [FoldoutGroup("$m_ClothesName/Transforms")]
    public TransformStruct m_ArmRight1 = new TransformStruct(true, true);
    [FoldoutGroup("$m_ClothesName/Transforms")]
    public TransformStruct m_ArmRight2 = new TransformStruct(true, true);
    [FoldoutGroup("$m_ClothesName/Transforms")]
    public TransformStruct m_ArmRight3 = new TransformStruct(true, true);
    [FoldoutGroup("$m_ClothesName/Transforms")]
    public TransformStruct m_ArmLeft1 = new TransformStruct(false, true);
    [FoldoutGroup("$m_ClothesName/Transforms")]
    public TransformStruct m_ArmLeft2 = new TransformStruct(false, true);
    [FoldoutGroup("$m_ClothesName/Transforms")]
    public TransformStruct m_ArmLeft3 = new TransformStruct(false, true);

    /// <summary>
    /// Legs default to z +0.01, the opposite z offset to body and arms. Right legs are mirrored
    /// with x scale -1.
    /// </summary>
    [FoldoutGroup("$m_ClothesName/Transforms")]
    public TransformStruct m_LegRight1 = new TransformStruct(true, false);
    [FoldoutGroup("$m_ClothesName/Transforms")]
    public TransformStruct m_LegRight2 = new TransformStruct(true, false);
    [FoldoutGroup("$m_ClothesName/Transforms")]
    public TransformStruct m_LegRight3 = new TransformStruct(true, false);
    [FoldoutGroup("$m_ClothesName/Transforms")]
    public TransformStruct m_LegLeft1 = new TransformStruct(false, false);
    [FoldoutGroup("$m_ClothesName/Transforms")]
    public TransformStruct m_LegLeft2 = new TransformStruct(false, false);
    [FoldoutGroup("$m_ClothesName/Transforms")]
    public TransformStruct m_LegLeft3 = new TransformStruct(false, false); 
}

[System.Serializable]
public class TransformStruct
{
    public Vector3 m_Rotation;
    /// <summary>
    /// Field initializers run before either constructor, so m_HideUnder is true however the object
    /// is built.
    /// </summary>
    public Vector3 m_Position = new Vector3(0, 0, -0.01f);
    public Vector3 m_Scale = new Vector3(1, 1, 1);
    public bool m_HideUnder = true;
    public TransformStruct(bool NegativeScale, bool NegativePosition)
    {
        // NegativePosition picks z -0.01 or +0.01. NegativeScale picks x scale -1 or 1.
        m_Position = new Vector3(0, 0, NegativePosition ? -0.01f : 0.01f);
        m_Rotation = Vector3.zero;
        m_Scale = new Vector3(NegativeScale ? -1 : 1, 1, 1);
    }
    /// <summary>
    /// Copies a transform's current local position, Euler rotation and scale.
    /// </summary>
    public TransformStruct(Transform t)
    {
        m_Position = t.localPosition;
        m_Rotation = t.localEulerAngles;
        m_Scale = t.localScale;
    }
}
