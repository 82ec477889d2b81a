/*
 * Stall door turned by a linear rotation tween that also controls, through AddHider keyed by this
 * instance's hash, whether the closet's contents are hidden. Opening unhides them immediately.
 * Closing hides them again only when the rotation finishes, after child polygons are reconverted
 * to the new pose.
 */
using UnityEngine;

public class StallDoor : Simple2StateObjectWithActionDown
{
    [SerializeField]
    protected TweenRotationLinear			m_RotateTween;
    [SerializeField]
    protected SoundType                     m_OpenSound;
    [SerializeField]
    protected SoundType                     m_CloseSound;
    [SerializeField]
    protected Closet                        m_Closet;



    protected override void SetOn(bool on, bool silent)
    {
        base.SetOn(on, silent);

        // Silent changes finish in 0.05 s instead of 0.8 s.
        m_RotateTween.duration = silent ? 0.05f : 0.8f;
        m_RotateTween.Play(m_On);
        m_RotateTween.onFinished = () => { RotationFinished(on); };

        if (!silent)
        {
            SoundManager.Instance.CreateAudio(m_On ? m_OpenSound.m_SoundEnum: m_CloseSound.m_SoundEnum, 0, false, transform);
        }

        if (on) m_Closet.AddHider(GetHashCode(),!on);
    }

    protected void RotationFinished(bool on)
    {
		// Child polygons are reconverted so their shapes match the finished pose.
		this.RunChilds<PhysicsPolygon>((PhysicsPolygon p)=>p.ConvertPolygon());
        if (!on) m_Closet.AddHider(GetHashCode(),!on);
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        base.ApplyState(data);
        // A restored open door unhides the closet right away, with no rotation callback needed.
        if(m_On) m_Closet.AddHider(GetHashCode(),false);
    }

    public override void ResetState()
    {
        base.ResetState();
        // Reset hides the contents again after the base reset.
        m_Closet.AddHider(GetHashCode(), true);
    }

}
