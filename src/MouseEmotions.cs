/*
 * Maps expressions to mouse animation clips and makes the mouse peek out of its hole for every
 * expression except the two idle ones. It can also play a sound, whose length sets how long the
 * expression lasts.
 */
using UnityEngine;

public class MouseEmotions : CharacterEmotions
{
    [SerializeField]
    protected MouseHole m_Hole;

    protected override float Play(ExpressionType type, bool loop, bool silent, float time = 1)
    {
        switch (type)
        {
            case ExpressionType.Neutral_NoSound:
            case ExpressionType.Default:
                m_Animation.CrossFade("MouseEmotionIdle", 0.3f);
                break;
            case ExpressionType.Open:
            case ExpressionType.Drink:
                m_Animation.CrossFade("MouseEmotionOpen", 0.3f);
                m_Hole.MousePeekOut(true, false);
                break;
            default:
                m_Animation.CrossFade("MouseEmotion", 0.3f);
                m_Hole.MousePeekOut(true, false);
                break;
        }

        // Length defaults to time, and a sound reporting more than 0.001 s replaces it: time 1
        // with a 2.4 s sound gives 2.4.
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

        // Looping and idle expressions stay in place, while all others revert to default after
        // length.
        if (!loop && type != ExpressionType.Default && type != ExpressionType.Neutral_NoSound)
        {
            StartCoroutine(ResetExpressionToDefaultMethod(length));
        }

        return length;
    }
}
