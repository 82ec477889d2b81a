/*
 * When the snap placement model is built, copies the EmotionHub emotion into the character's
 * default emotion.
 */
using UnityEngine;

public class CharacterSnapPlacementModel : StandardSnapPlacementModel
{
	public override void Construct()
	{
		base.Construct();
		m_Parent.RunParent(delegate(EmotionHub eHub)
		{
			m_Parent.Run(delegate(CharacterEmotions e)
			{
				e.SetDefaultEmotion(eHub.m_Emotion);
			});
		});
	}
}
