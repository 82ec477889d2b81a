/*
 * Plain helper for a character's facial animation. It finds the first Animator under the character
 * and caches it. PlayFacialExpressionFast hands off to a CharacterEmotions component when there is
 * one. Otherwise it plays the animator state named after the expression and its sound.
 */
using System.Collections;
using UnityEngine;

public class CharacterEmotionsBase
{
    protected CharacterBase m_Character;
    protected Animator m_CachedEmotionsPlayer;

    public CharacterEmotionsBase(CharacterBase c)
    {
        m_Character = c;
    }

    protected virtual Animator m_EmotionsPlayer
    {
        get
        {
            // The search is repeated on each access while no Animator has been found.
            if (m_CachedEmotionsPlayer == null)
            {
                m_CachedEmotionsPlayer = m_Character.GetComponentInChildren<Animator>();
            }
            return m_CachedEmotionsPlayer;
        }
    }

    public virtual void PlayFacialExpressionFast(ExpressionType type)
    {
        CharacterEmotions emotions = m_Character.GetComponent<CharacterEmotions>();
        if (emotions != null)
        {
            emotions.PlayExpression(type);
            return;
        }
        if (m_EmotionsPlayer != null)
        {
            // The state name is the enum name, for example Smile, so the animator needs a state
            // with that exact name.
            m_EmotionsPlayer.Play(type.ToString());
        }
        m_Character.Run((CharacterSound s) =>
        {
            s.StopAllSounds();
            s.PlaySound(type, false);
        });
    }

    public IEnumerator InitEyeBlinking()
    {
        // This loop never ends, so the caller must start and stop it as a coroutine. A blink is
        // triggered every 3 to 6 seconds.
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(3f, 6f));
            if (m_EmotionsPlayer != null)
            {
                m_EmotionsPlayer.SetTrigger("Blink");
            }
        }
    }
}
