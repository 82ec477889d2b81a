/*
 * Asset that holds one string and is created from the GamePlay editor menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "String Data", menuName = "GamePlay/String Field", order = 1)]
public class DataStringField : ScriptableObject
{
    public string                        m_String;
}
