/*
 * A two-state cart lever: switching plays the cart and wheel animations with a looping move sound,
 * and the wheels' progress turns child physics on or off. When the wheels finish in the off state,
 * a sculpture is created in the holder if it is empty, and the switch turns itself back on.
 */
using UnityEngine;

public class RockMasterSwitch : Simple2StateObjectWithActionDown
{
	[SerializeField]
	protected OptiTwoStateAnimationController m_Animation;

	[SerializeField]
	protected OptiTwoStateAnimationController m_WheelsAnimation;

	[SerializeField]
	protected SnapperHolder m_Holder;

	[SerializeField]
	protected ObjectInstanceCreator m_Creator;

	private AudioElement m_MoveAudioLoop;

	protected override void Init()
	{
		base.Init();
		m_MoveAudioLoop = SoundManager.Instance.CreateAudioLoop(MountainSounds.Floor1.CartMove, m_Animation.transform, mixerMusic: true);
	}

	public override void ActionDown(Vector3 mousePosition, int index)
	{
		base.ActionDown(mousePosition, index);
		// The lever sound plays on every press, apart from the move loop.
		SoundManager.Instance.CreateAudio(MountainSounds.Lever, 0f, loop: false, m_Animation.transform);
	}

	protected override void SetOn(bool on, bool silent)
	{
		base.SetOn(on, silent);
		m_Animation.Play(on, silent);
		if (!silent)
		{
			m_MoveAudioLoop?.Pause(false);
		}
		// The callbacks are attached again before every play, so the wheel animation always
		// reports to this object.
		m_WheelsAnimation.SetAnimationEndMethod(WheelsAnimationFinish);
		m_WheelsAnimation.SetAnimationProcessMethod(WheelsAnimationProcess);
		m_WheelsAnimation.Play(on, silent);
	}

	protected void WheelsAnimationFinish(bool on)
	{
		m_MoveAudioLoop?.Pause(true);
		if (!on)
		{
			CreateSculpt();
			SoundManager.Instance.CreateAudio(MountainSounds.Lever, 0f, loop: false, m_Animation.transform);
			// The switch calls itself from the finish callback, so the off state lasts only until
			// the wheels finish and then the cart returns on.
			SetOn(on: true, silent: false);
		}
	}

	protected void WheelsAnimationProcess(float f)
	{
		RunChilds(delegate(PhysicsBody b)
		{
			// Physics is on only past halfway; for example, 0.6 turns it on and 0.4 turns it off,
			// keyed by this object's hash code.
			b.EnableBy(f > 0.5f, GetHashCode().ToString());
			b.Refresh();
		});
	}

	protected void CreateSculpt()
	{
		// A sculpture is created only when nothing is snapped, so repeated calls add no second
		// one.
		if (m_Holder.GetAnySnappedSnapper() == null)
		{
			GameObject gameObject = m_Creator.CreateObject();
			m_Holder.Snap(gameObject.GetComponent<Snapper>());
		}
	}

	public override void PostLoad()
	{
		// Loading in the off state makes sure the holder has a sculpture.
		if (!m_On)
		{
			CreateSculpt();
		}
	}

	private void OnDisable()
	{
		// The move loop is paused whenever the switch is disabled.
		m_MoveAudioLoop?.Pause(true);
	}
}
