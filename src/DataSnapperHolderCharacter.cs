/*
 * Snapper holder data asset, created from the asset menu, that adds an ExpressionType emotion.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Snapper Holder Data", menuName = "GamePlay/Snappers/Snapper Holder Character", order = 1)]
public class DataSnapperHolderCharacter : DataSnapperHolder
{
    public ExpressionType m_Emotion;
}
