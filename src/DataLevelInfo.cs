/*
 * Asset made from the Create menu, holding floor rectangles and the starting floor index.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Level Data", menuName = "GamePlay/Level data", order = 1)]
public class DataLevelInfo : ScriptableObject
{
    public List<Rect> m_FloorRects;
    public int m_InitialFloor;
}
