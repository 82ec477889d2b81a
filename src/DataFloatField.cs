/*
 * Asset that holds one float and is created from the GamePlay editor menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Float Data", menuName = "GamePlay/Float Field", order = 1)]
public class DataFloatField : ScriptableObject
{
    public float                        m_Float;
}
