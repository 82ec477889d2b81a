/*
 * A coroutine computes a flickering value each frame and passes it to the virtual Flush.
 * SpriteAlphaFlickering applies it as sprite alpha and hides the sprite at zero. SetOn moves an
 * envelope m_F toward 1 or 0 at one unit per second, and the coroutine stops once both the
 * envelope and the target are near zero.
 */
using System.Collections;
using UnityEngine;

public class SinFlickeringBase : MonoBehaviour
{
    [SerializeField]
    protected float m_Max;
    [SerializeField]
    protected float m_RandomInterval;

    protected float m_F;
    protected float m_FTarget;

    protected float m_Time;

    protected void Awake() {
        // A random phase keeps separate instances from flickering in step.
        m_Time = Random.Range(0f, 1000f);
    }

	protected void OnEnable ()
	{
		// Restarts the coroutine on enable, keeping the last on/off target.
		SetOn (m_FTarget > 0f);
    }

	public void SetOn (bool a)
	{
		StopAllCoroutines ();
        m_FTarget = a ? 1f : 0f;
        StartCoroutine(AlphaMethod());
    }

	public void Reset ()
	{
		m_F = m_FTarget = 0f;
		Flush(0f);
	}

	protected IEnumerator AlphaMethod ()
	{
		while (true)
		{
            m_Time += Time.deltaTime;
            m_F = Mathf.MoveTowards(m_F, m_FTarget, Time.deltaTime);

            // Two sines at different rates give an irregular wobble of amplitude m_RandomInterval
            // around m_Max, with both terms scaled by the envelope before the result is clamped to
            // 0..1.
            float a = Mathf.Sin(m_Time*2f) * Mathf.Sin(m_Time * 3.2f) * m_F * m_RandomInterval + m_F*m_Max;

            a = Mathf.Clamp(a, 0f, 1f);

            Flush(a);
			if (m_FTarget < 0.0001f && m_F < 0.0001f)
				break;
			yield return null;
        }
	}

	protected virtual void Flush(float f)
	{

	}
}

public class SpriteAlphaFlickering : SinFlickeringBase
{
    [SerializeField]
    protected SpriteRenderer m_Sprite;

    protected override void Flush (float f)
	{
		var c = m_Sprite.color;
		c.a = f;
		m_Sprite.color = c;
		m_Sprite.enabled = f > 0f;
	}
}
