/*
 * Describes a diamond by a shape number, a color and a size, builds its visual from a resource
 * prefab, and saves those three values as micro state. CreateDiamond replaces the shape child
 * under m_Scale, and ChangeSize scales m_Scale relative to m_InitialScale. ApplyState and the
 * inspector button both run CreateDiamond and then ChangeSize to rebuild the diamond from stored
 * values.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class DiamondMicroSaveData : StateMicroSaveData
{
    public int Shape;
    public int Color;
    public int Size;
}

public class Diamond : InteractableObject
{
    [SerializeField] protected int m_DiamondShape = 1;
    [SerializeField] protected DiamondSize m_DiamondSize = DiamondSize.Normal;
    /// <summary>
    /// The base scale that ChangeSize multiplies by 0.75, 1 or 1.5.
    /// </summary>
    [SerializeField] protected float m_InitialScale;
    [SerializeField] protected DiamondColors m_DiamondColor;

    [SerializeField] protected Transform m_Scale;
    /// <summary>
    /// The currently instantiated shape child; each CreateDiamond destroys it and replaces it.
    /// </summary>
    protected GameObject m_Shape;

    /// <summary>
    /// The upper clamp for shape numbers in CreateDiamond, so valid shapes run from 1 to 10.
    /// </summary>
    public static int Size_Count = 10;

    /// <summary>
    /// Saved as its integer value, so reordering the members changes how existing saves load.
    /// </summary>
    public enum DiamondSize
    {
        Small,
        Normal,
        Big        
    }

    /// <summary>
    /// Member names form part of the resource path and the integer value is saved, so renaming or
    /// reordering members breaks prefab loading or old saves.
    /// </summary>
    public enum DiamondColors
    {
        Purple,
        Green,
        Yellow,
        Red,
        Blue,
        Turq
    }

    [Button("Create visualization")]
    public void CreateVisualization()
    {
        CreateDiamond(m_DiamondShape, m_DiamondColor);
        ChangeSize(m_DiamondSize);
    }
    
    public void CreateDiamond(int shape, DiamondColors color)
    {
        // Out-of-range shapes are clamped; for example, 0 becomes 1 and 12 becomes 10.
        m_DiamondShape = Mathf.Clamp(shape, 1, Size_Count);
        m_DiamondColor = color;
        if (m_Shape != null)
        {
            GameObjectHelper.Destroy(m_Shape);
        }
        // Loads a path such as DiamondShapes/Diamond_3_Green and parents the result under m_Scale,
        // so the size scaling also applies to the new shape.
        m_Shape = Instantiate(Resources.Load("DiamondShapes/Diamond_" + m_DiamondShape + "_" + m_DiamondColor.ToString()), m_Scale) as GameObject;
    } 
    public void ChangeSize(DiamondSize s)
    {
        m_DiamondSize = s;

        switch (m_DiamondSize)
        {
            case DiamondSize.Small:
                // With m_InitialScale 2, a small diamond gets a localScale of 1.5 on each axis.
                m_Scale.localScale = Vector3.one * 0.75f * m_InitialScale;
                break;
            case DiamondSize.Normal:
                m_Scale.localScale = Vector3.one * 1 * m_InitialScale;
                break;
            case DiamondSize.Big:
                m_Scale.localScale = Vector3.one * 1.5f * m_InitialScale;
                break;
        }
    }

    public DiamondSize GetSize()
    {
        return m_DiamondSize;
    }
    public int GetShape()
    {
        return m_DiamondShape;
    }
    public DiamondColors GetColor()
    {
        return m_DiamondColor;
    }

    /// <summary>
    /// A fixed display tint for each color; white is returned only for an integer cast outside the
    /// enum.
    /// </summary>
    public Color GetColorStruct()
    {
        switch (GetColor())
        {
            case DiamondColors.Blue:
                return new Color32(47, 226, 255, 255);
                
            case DiamondColors.Green:
                return new Color32(188, 255, 28, 255);
                
            case DiamondColors.Purple:
                return new Color32(255, 113, 248, 255);
                
            case DiamondColors.Red:
                return new Color32(255, 117, 79, 255);
                
            case DiamondColors.Turq:
                return new Color32(40, 255, 215, 255);
                
            case DiamondColors.Yellow:
                return new Color32(255, 238, 28, 255);
                
        }
        return Color.white;
    }

    public override StateMicroSaveData GetState()
    {
        var data = new DiamondMicroSaveData();

        data.Size = (int)m_DiamondSize;
        data.Shape = m_DiamondShape;
        data.Color = (int)m_DiamondColor;

        return data;
    }
    public override void ApplyState(StateMicroSaveData data)
    {
        // The cast throws for other save types; the fields are set first, and CreateDiamond then
        // re-clamps the shape and rebuilds the visual.
        DiamondMicroSaveData trueData = (DiamondMicroSaveData)data;
        m_DiamondSize = (DiamondSize)trueData.Size;
        m_DiamondShape = trueData.Shape;
        m_DiamondColor = (DiamondColors)trueData.Color;
        CreateDiamond(m_DiamondShape, m_DiamondColor);
        ChangeSize(m_DiamondSize);
    }
}
