/*
 * Pull cord. Dragging moves it straight down from the press point, limited to 1.12 units, and
 * pulling past 1.1 flushes once, playing every flush particle system and a sound. Release flushes
 * if the drag did not, so every press and release flushes. The cord then tweens back to zero over
 * 0.7 s.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToiletCord : InteractableObject
{
    [SerializeField]
    protected List<ParticleSystem>				m_Flush;

    protected Vector3 m_LastPosition;
	protected bool m_Flushed;

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        m_LastPosition = mousePosition;
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        base.ActionStay(mousePosition);

        // Example: press at y 3 and drag to 1.5 gives -1.5, clamped to -1.12, which is past -1.1
        // and flushes; upward drags clamp to 0.
        Vector3 uhh = mousePosition - m_LastPosition;
        uhh.x = 0;
        uhh.y = Mathf.Clamp(uhh.y,-1.12f, 0);
        transform.localPosition = uhh;
        if (uhh.y < -1.1f && !m_Flushed)
        {
            FlushToilet();
        }
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
		if (!m_Flushed)
		{
			FlushToilet ();
		} 
		// Clearing the flag readies the next pull.
		m_Flushed = false;
        TweenLocalPosition.Begin(this.gameObject, 0.7f, transform.localPosition, Vector3.zero,null, UITweener.Method.EaseInOut);
    }
    private void FlushToilet()
    {
        foreach (ParticleSystem t in m_Flush)
        {
            t.Play();
        }

		SoundManager.Instance.CreateAudio (CastleSounds.Floor3.ToiletFlush, 0, false, transform);


        m_Flushed = true;
    }

	public override void ResetState ()
	{
		base.ResetState ();
		m_Flushed = false;
		// Reset snaps the cord back in 0.05 s without flushing.
		TweenLocalPosition.Begin(this.gameObject, 0.05f, transform.localPosition, Vector3.zero, null,UITweener.Method.Linear);
	}
}
