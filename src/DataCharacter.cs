/*
 * A ScriptableObject, created from the GamePlay/Character menu, holding per-character look data:
 * starting clothes id, head object, separate hand, foot and body art for the dwarf and normal
 * forms, body tint, a dance index, and whether hands and feet are replaced.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "Character Data", menuName = "GamePlay/Character", order = 1)]
public class DataCharacter: DataCharacterBase
{
    [FoldoutGroup("Character Data")]
    public int m_InitialClothesID;
    [FoldoutGroup("Character Data")]
    public GameObject m_HeadObject;
    [FoldoutGroup("Character Data")]
    public Sprite m_DwarfHand;
    [FoldoutGroup("Character Data")]
    public Sprite m_DwarfFoot;
    [FoldoutGroup("Character Data")]
    public Mesh m_DwarfBody;
    [FoldoutGroup("Character Data")]
    public Sprite m_Hand;
    [FoldoutGroup("Character Data")]
    public Sprite m_Foot;
    [FoldoutGroup("Character Data")]
    public Mesh m_Body;
    [FoldoutGroup("Character Data")]
    public Color m_BodyColor = Color.white;
    [FoldoutGroup("Character Data")]
    public bool m_ReplaceHandsAndFoots = true;
    [FoldoutGroup("Character Data")]
    public int m_DanceIndex;
}
