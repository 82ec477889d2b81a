/*
 * Derives UV tiling as clothes cell size over texture size, 85/2048 by 119/2048, and the offset of
 * cell X, Y counted from the top.
 */
using UnityEngine;

public class ClothesTest : MonoBehaviour {

	Vector2 m_Tiling;
	Vector2 m_TextureSize = new Vector2(2048, 2048);

	Vector2 m_ClothesSize = new Vector2(85, 119);

	Vector2 GetClothesParameters(int X, int Y)
	{
		return new Vector2(m_Tiling.x * X, 1f - m_Tiling.y * (Y + 1));
	}

	Vector2 GetTiling()
	{
		return new Vector2(m_ClothesSize.x / m_TextureSize.x, m_ClothesSize.y / m_TextureSize.y);
	}

}
