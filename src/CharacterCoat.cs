/*
 * Changes only the y scale of the coat transform and keeps x and z.
 */
using UnityEngine;

public class CharacterCoat : AdvancedMonoBehaviour
{
    [SerializeField] protected Transform m_Coat;

    public void SetScale(float scale, bool instant)
    {
        if (m_Coat == null)
            return;

        Vector3 s = m_Coat.localScale;
        s.y = scale;

        if (instant)
        {
            // The running tween is stopped first so that it cannot overwrite the scale set on the
            // next line.
            TweenAdaptive.Begin(m_Coat).Stop();
            m_Coat.localScale = s;
        }
        else
        {
            // Otherwise the scale changes over 0.3 seconds.
            TweenAdaptive.Begin(m_Coat).Stop().LocalScale(s, 0.3f).Go();
        }
    }
}
