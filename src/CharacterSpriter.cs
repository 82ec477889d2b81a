/*
 * Adds to sprite-to-mesh optimization a helper returning a sprite's CharacterSpriterEntity,
 * creating one only when missing, so repeat calls never duplicate it.
 */
using UnityEngine;

public class CharacterSpriter : SpriteToMeshOptimization
{
	public static CharacterSpriterEntity AddSpriteEntity(SpriteRenderer sr)
	{
		CharacterSpriterEntity characterSpriterEntity = sr.GetComponent<CharacterSpriterEntity>();
		if (characterSpriterEntity == null)
		{
			characterSpriterEntity = sr.gameObject.AddComponent<CharacterSpriterEntity>();
		}
		return characterSpriterEntity;
	}
}
