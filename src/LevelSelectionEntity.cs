/*
 * Per-level button data that LevelSelection reads: unlock keys, click target, animation, floor and
 * side.
 */
using UnityEngine;

public class LevelSelectionEntity : MonoBehaviour
{
	public string[] m_UnlockKeys;

	public LevelSelectPollygonButton Button;

	public Animation Animation;

	public int Floor;

	public float Side;
}
