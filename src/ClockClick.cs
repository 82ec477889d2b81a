/*
 * A clock whose click toggles its doors and rings a ding-dong that rotates the hands and lowers
 * the looping tick. Opening with a fairy snapped plays a two-state animation; the end of that
 * animation, or a click while open, force-releases the fairy and plays the animation back. Init
 * must run before the other calls, since it creates the tick loop and registers End.
 */
using UnityEngine;

public class ClockClick : Simple2StateObjectWithActionDown
{
	[SerializeField]
	protected TweenLocalRotation m_LeftDoorTween;
	[SerializeField]
	protected TweenLocalRotation m_RightDoorTween;
	[SerializeField]
	protected ClockTime m_ClockTime;
	[SerializeField]
	protected SnapperHolder m_FairySH;
	[SerializeField]
	protected Animation m_FaceAnimator;
	[SerializeField]
	protected OptiTwoStateAnimationController m_Animation;
	private AudioElement m_TickSound;
	/// <summary>
	/// Seconds counted down in FixedUpdate; when it crosses zero the tick returns to 0.2 volume.
	/// </summary>
	protected float m_TimeToReturnTick;
	protected AudioElement m_DingDongAudio;
	
	protected override void Init ()
	{
		base.Init();
		m_TickSound = SoundManager.Instance.CreateAudioLoop(CastleSounds.Floor3.ClockTick, transform, true, new Volume(0.2f));
		m_Animation.SetAnimationEndMethod(End);
	}

	public override void PostLoad ()
	{
		m_TickSound.Pause(false);
	}
	
	public override void ActionDown (Vector3 mousePosition, int index = 0)
	{
		// A click while open with a fairy held releases the fairy before the base toggle runs.
		if(m_On && m_FairySH.GetAnySnappedSnapper() != null)
		{
			End(true);
		}
		base.ActionDown(mousePosition, index);
		PlayDingDongEffect();
    }

	protected void PlayDingDongEffect()
	{
		m_TickSound.SetParameter(new Volume(0.1f));
		if(m_DingDongAudio != null)
		{
			m_DingDongAudio.Stop();
		}
		m_DingDongAudio = SoundManager.Instance.CreateAudio(CastleSounds.Floor3.ClockDingDong, 0, false, transform, true);
		m_ClockTime.RotateArrows();
    }
	
	protected void FixedUpdate()
	{
		if(m_TimeToReturnTick > 0)
		{
			m_TimeToReturnTick -= Time.fixedDeltaTime;
			if(m_TimeToReturnTick <= 0)
			{
				m_TickSound.SetParameter(new Volume(0.2f));
			}
		}
	}
	public void HourDong()
	{
		PlayDingDongEffect();
		m_FaceAnimator.Play();
	}
	/// <summary>
	/// Called when the animation ends and on such clicks; it acts only when on is true and a fairy
	/// is held.
	/// </summary>
	protected void End(bool on)
	{
		if(on && m_FairySH.GetAnySnappedSnapper() != null)
		{
			m_FairySH.ReleaseForced();
			m_Animation.Play(false, true);
        }
	}
	protected override void SetOn(bool on, bool silent)
    {
		base.SetOn(on, silent);
		if(on && m_FairySH.GetAnySnappedSnapper() != null)
		{
			m_Animation.Play(true, silent);
		}
		else
		{
			m_Animation.Play(false, true);
		}
		m_RightDoorTween.Play(on);
		m_LeftDoorTween.Play(on);
		if(!silent)
		{
			SoundManager.Instance.CreateAudio(on ? CastleSounds.DoorsOpen : CastleSounds.DoorsClose, 0, false, transform);
		}
		// Bodies under the fairy holder are enabled only while the doors are on, under this
		// component's hash-code key.
		m_FairySH.RunChilds<PhysicsBody>(b=> b.EnableBy(on, GetHashCode().ToString()));
    }
	public void PostRelease()
	{
		m_Animation.Play(false, true);
	}	
	public void BeforeSnap()
	{
		m_Animation.Play(false, true);
	}
	public void AfterSnap()
	{
		m_Animation.Play(false, true);
		// After a snap, the doors close with sound.
		SetOn(false, false);
	}

	public override void PreSave ()
	{
		base.PreSave();
		if(m_On && m_FairySH.GetAnySnappedSnapper() != null)
		{
			m_Animation.Play(true, true);
		}
	}
	public override void ResetState()
	{
		base.ResetState();
		if(m_DingDongAudio != null)
		{
			m_DingDongAudio.Stop();
			m_DingDongAudio = null;
		}
	}
}
