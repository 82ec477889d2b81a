/*
 * Snapper holder data asset, made from the Create menu, that adds a list of state names.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu(fileName = "Snapper Holder Data", menuName = "GamePlay/Snappers/Snapper Holder Animation", order = 1)]
public class DataSnapperHolderAnimation : DataSnapperHolderCharacter
{
    [FoldoutGroup("Snapper Holder Animation Data")]
    public string[] m_StateName;
}
