/*
 * Plays facial expressions on a character by swapping the mouth image and starting the matching
 * sound. A timed coroutine then returns the face to the default expression. m_DefaultExpression is
 * what Default shows, and m_CurrentExpression records what is playing. Each public entry point
 * stops every coroutine first, which cancels any pending delayed play or reset.
 */
using System.Collections;
using UnityEngine;

public class CharacterEmotions : InteractableObject
{
    [SerializeField] protected Animation m_Animation;
    [SerializeField] protected Transform m_Mouth;

    protected ExpressionType m_DefaultExpression = ExpressionType.Default;
    protected ExpressionType m_CurrentExpression = ExpressionType.Default;

    public float PlayExpression(ExpressionType type, bool loop = false, bool silent = false, float time = 1.0f, bool loadTemporary = false)
    {
        StopAllCoroutines();
        m_CurrentExpression = type;
        // loadTemporary counts as looping, so that expression is not reset to default.
        return Play(type, loop || loadTemporary, silent, time);
    }

    public void PlayExpressionDelayed(ExpressionType type, float delay, bool loop = false, bool silent = false)
    {
        StopAllCoroutines();
        StartCoroutine(PlayExpressionDelayedMethod(type, delay, loop, silent));
    }

    protected IEnumerator PlayExpressionDelayedMethod(ExpressionType type, float delay, bool loop, bool silent)
    {
        // With no delay, the expression plays within StartCoroutine itself.
        if (delay > 0f)
            yield return new WaitForSeconds(delay);
        PlayExpression(type, loop, silent);
    }

    public void SetDefaultEmotion(ExpressionType type)
    {
        m_DefaultExpression = type;
        // The new default is shown at once only while no other expression is playing. Otherwise it
        // appears when the reset runs.
        if (m_CurrentExpression == ExpressionType.Default)
            Play(ExpressionType.Default, true, true);
    }

    protected virtual float Play(ExpressionType type, bool loop, bool silent, float time = 1.0f)
    {
        // Default is shown as the configured default expression, not as Default itself.
        ShowMouth(type == ExpressionType.Default ? m_DefaultExpression : type);

        float length = time;
        if (!silent)
        {
            this.Run((CharacterSound c) =>
            {
                c.StopAllSounds();
                var time2 = c.PlaySound(type, loop);
                // A sound length above 0.001 seconds reported in the callback replaces time as the
                // returned length and the reset delay.
                if (time2 > 0.001f)
                {
                    length = time2;
                }
            });
        }

        // Default and Neutral_NoSound are never reset to default. Looping expressions stay until
        // something else is played.
        if (!loop && type != ExpressionType.Default && type != ExpressionType.Neutral_NoSound)
        {
            StartCoroutine(ResetExpressionToDefaultMethod(length));
        }

        return length;
    }

    protected void ShowMouth(ExpressionType type)
    {
        CharacterBase character = GetComponent<CharacterBase>();
        if (m_Mouth == null || character == null || character.Parameters() == null)
            return;

        DataCharacterBase data = character.Parameters();
        // The enum value indexes both mouth arrays. An index out of range or a null entry leaves
        // that renderer unchanged.
        int index = (int)type;

        SpriteRenderer sprite = m_Mouth.GetComponent<SpriteRenderer>();
        if (sprite != null && data.m_MouthSprites != null && index < data.m_MouthSprites.Length && data.m_MouthSprites[index] != null)
            sprite.sprite = data.m_MouthSprites[index];

        // Sprite and SVG renderers are handled separately, so a mouth with both gets both updated.
        SVGImporter.SVGRenderer svg = m_Mouth.GetComponent<SVGImporter.SVGRenderer>();
        if (svg != null && data.m_MouthSVG != null && index < data.m_MouthSVG.Length && data.m_MouthSVG[index] != null)
            svg.vectorGraphics = data.m_MouthSVG[index];
    }

    protected IEnumerator ResetExpressionToDefaultMethod(float time)
    {
        yield return new WaitForSeconds(time);
        m_CurrentExpression = ExpressionType.Default;
        // The default is played looping and silent, so it schedules no further reset.
        Play(ExpressionType.Default, true, true);
    }

    public override void ResetState()
    {
        base.ResetState();
        StopAllCoroutines();
        m_DefaultExpression = ExpressionType.Default;
        m_CurrentExpression = ExpressionType.Default;
        // The default is applied at once, so the mouth matches the cleared state.
        Play(ExpressionType.Default, true, true);
    }
}
