/*
 * Shows a set facial expression on a character 0.3 s after it enters this trigger, while the
 * object is pressed. When the character leaves, an Open expression returns to Neutral. With
 * m_OnlyHeadTrigger set, only a HatTrigger collider or one on the MinoCharacterTrigger layer
 * counts. Otherwise any collider that carries CharacterBase counts.
 */
using System.Collections;
using UnityEngine;

public class CharacterEmotionOnTrigger : InteractableObject
{
    public ExpressionType m_EmotionType;
    public bool m_OnlyHeadTrigger;

    private CharacterBase m_CurrentChar;

    /// <summary>
    /// A new entry overwrites m_CurrentChar and starts another delayed coroutine. Any earlier
    /// pending one then acts on the latest character.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!m_Pressed) return;
        if (m_OnlyHeadTrigger && other.GetComponent<HatTrigger>() != null)
        {
            m_CurrentChar = other.GetComponentInParent<CharacterBase>();

            StartCoroutine(DelayedEmotion());
        }
        else if (m_OnlyHeadTrigger && LayerManager.GetLayer(other.gameObject) == LayerManager.Layers.MinoCharacterTrigger)
        {
            m_CurrentChar = other.GetComponent<CharacterBase>();

            StartCoroutine(DelayedEmotion());
        }
        else if (!m_OnlyHeadTrigger && other.GetComponent<CharacterBase>() != null)
        {
            m_CurrentChar = other.GetComponent<CharacterBase>();

            StartCoroutine(DelayedEmotion());
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (!m_Pressed) return;
        if (m_CurrentChar == null) return;
        // Each exit branch resets only when the leaving collider belongs to the tracked character,
        // so other characters leaving don't cancel its pending emotion. Expressions other than
        // Open stay after the exit.
        if (m_OnlyHeadTrigger && other.GetComponent<HatTrigger>() != null && m_CurrentChar == other.GetComponentInParent<CharacterBase>())
        {
            StopAllCoroutines();

            if (m_EmotionType == ExpressionType.Open)
            {
                m_CurrentChar.m_Emotions.PlayFacialExpressionFast(ExpressionType.Neutral);
            }
            m_CurrentChar = null;
        }
        else if (m_OnlyHeadTrigger && LayerManager.GetLayer(other.gameObject) == LayerManager.Layers.MinoCharacterTrigger
            && m_CurrentChar == other.GetComponent<CharacterBase>())
        {
            StopAllCoroutines();

            if (m_EmotionType == ExpressionType.Open)
            {
                m_CurrentChar.m_Emotions.PlayFacialExpressionFast(ExpressionType.Neutral);
            }
            m_CurrentChar = null;
        }
        if (!m_OnlyHeadTrigger && other.CompareTag("Character")
            && m_CurrentChar == other.GetComponent<CharacterBase>())
        {
            StopAllCoroutines();

            if (m_EmotionType == ExpressionType.Open)
            {
                m_CurrentChar.m_Emotions.PlayFacialExpressionFast(ExpressionType.Neutral);
            }
            m_CurrentChar = null;
        }
    }

    private IEnumerator DelayedEmotion()
    {
        yield return new WaitForSeconds(0.3f);
        // Checked again after the wait, because an exit or a release may happen during those 0.3
        // s.
        if (m_CurrentChar != null && m_Pressed)
        {
            m_CurrentChar.m_Emotions.PlayFacialExpressionFast(m_EmotionType);
        }
    }
}
