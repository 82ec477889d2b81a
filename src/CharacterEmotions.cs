using System.Collections;
using UnityEngine;

public class CharacterEmotions : InteractableObject
{
    [SerializeField] protected Animation m_Animation;

    protected ExpressionType m_DefaultExpression = ExpressionType.Default;
    protected ExpressionType m_CurrentExpression = ExpressionType.Default;

    public float PlayExpression(ExpressionType type, bool loop = false, bool silent = false, float time = 1.0f, bool loadTemporary = false)
    {
        StopAllCoroutines();
        m_CurrentExpression = type;
        return Play(type, loop || loadTemporary, silent, time);
    }

    public void PlayExpressionDelayed(ExpressionType type, float delay, bool loop = false, bool silent = false)
    {
        StopAllCoroutines();
        StartCoroutine(PlayExpressionDelayedMethod(type, delay, loop, silent));
    }

    protected IEnumerator PlayExpressionDelayedMethod(ExpressionType type, float delay, bool loop, bool silent)
    {
        if (delay > 0f)
            yield return new WaitForSeconds(delay);
        PlayExpression(type, loop, silent);
    }

    public void SetDefaultEmotion(ExpressionType type)
    {
        m_DefaultExpression = type;
        if (m_CurrentExpression == ExpressionType.Default)
            Play(ExpressionType.Default, true, true);
    }

    protected virtual float Play(ExpressionType type, bool loop, bool silent, float time = 1.0f)
    {
        if (m_Animation != null)
        {
            ExpressionType shown = type == ExpressionType.Default ? m_DefaultExpression : type;
            m_Animation.CrossFade(shown.ToString(), 0.3f);
        }

        float length = time;
        if (!silent)
        {
            this.Run((CharacterSound c) =>
            {
                c.StopAllSounds();
                var time2 = c.PlaySound(type, loop);
                if (time2 > 0.001f)
                {
                    length = time2;
                }
            });
        }

        if (!loop && type != ExpressionType.Default && type != ExpressionType.Neutral_NoSound)
        {
            StartCoroutine(ResetExpressionToDefaultMethod(length));
        }

        return length;
    }

    protected IEnumerator ResetExpressionToDefaultMethod(float time)
    {
        yield return new WaitForSeconds(time);
        m_CurrentExpression = ExpressionType.Default;
        Play(ExpressionType.Default, true, true);
    }

    public override void ResetState()
    {
        base.ResetState();
        StopAllCoroutines();
        m_DefaultExpression = ExpressionType.Default;
        m_CurrentExpression = ExpressionType.Default;
        Play(ExpressionType.Default, true, true);
    }
}
