/*
 * Emotion controller for hens. Their expression Animator is found on the character or an ancestor,
 * looked up on first use and cached after that.
 */
using UnityEngine;

public class CharacterEmotionsHen : CharacterEmotionsBase
{
    public CharacterEmotionsHen(CharacterBase c) : base(c) { }

    protected override Animator m_EmotionsPlayer
    {

        get
        {
            if (m_CachedEmotionsPlayer == null)
            {
                m_CachedEmotionsPlayer = m_Character.GetComponentInParent<Animator>();

            }
            return m_CachedEmotionsPlayer;
        }
    }
}
