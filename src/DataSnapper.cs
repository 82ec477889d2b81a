/*
 * Authoring asset holding a snapper's position offset and rotation as vectors.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Snapper Data", menuName = "GamePlay/Snappers/Snapper", order = 1)]
public class DataSnapper : DataObject
{
    public Vector3 m_Offset;
    public Vector3 m_Rotation;
}
