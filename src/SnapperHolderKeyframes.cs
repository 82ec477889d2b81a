/*
 * Forwards the "Trampoline" animation keyframe to the snapper's holder, playing its animation only
 * when that holder is a Trampoline.
 */
using UnityEngine;

public class SnapperHolderKeyframes : InteractableObject
{
	[SerializeField]
	protected CharacterSnapper m_Snapper;

	public override void AnimationKeyFrame(string key)
	{
		if (key == "Trampoline" && m_Snapper != null && m_Snapper.GetSnapperHolder() is Trampoline)
		{
			((Trampoline)m_Snapper.GetSnapperHolder()).PlayAnimation();
		}
	}
}
