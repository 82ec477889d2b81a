/*
 * Inspector-created asset holding a liquid container's capacity, type and pouring rules;
 * LiquidContainer reads it through Parameters.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Liquid Container Data", menuName ="GamePlay/Liquid Container", order = 1)]
public class DataLiquidContainer : DataObject
{
    /// <summary>
    /// Capacity that LiquidContainer multiplies by 1000 and rounds, e.g. 1.5 gives 1500 level
    /// points.
    /// </summary>
    [FoldoutGroup("Liquid Container Data")]
    public float m_MaxValue;
    [FoldoutGroup("Liquid Container Data")]
    public LiquidContainerType m_ContainerType;
    [FoldoutGroup("Liquid Container Data")]
    public float m_GroundRotation;
    [FoldoutGroup("Liquid Container Data")]
    public bool m_RotateToTarget;
    [FoldoutGroup("Liquid Container Data")]
    public bool m_FlipToTarget;
    /// <summary>
    /// Pouring needs this list of the giver to hold the taker's type, and the taker's m_CanTakeFrom
    /// to hold the giver's type.
    /// </summary>
    [FoldoutGroup("Liquid Container Data")]
    public List<LiquidContainerType> m_CanGiveTo = new List<LiquidContainerType>();
    [FoldoutGroup("Liquid Container Data")]
    public List<LiquidContainerType> m_CanTakeFrom = new List<LiquidContainerType>();
    [FoldoutGroup("Liquid Container Data")]
    public List<LiquidDrinkerType> m_DontDrinkThisTypes = new List<LiquidDrinkerType>();
}
