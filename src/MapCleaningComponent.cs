/*
 * Play shows the eraser, starts its slide and scale tweens and unpauses the looping sound. Update
 * then counts elapsed time and calls Stop once, which pauses the sound and slides the eraser out.
 * Stop's finish callback hides it and ends cleaning.
 */
using UnityEngine;

public class MapCleaningComponent : MonoBehaviour
{
	[SerializeField] protected Transform m_Transform;
	[SerializeField] protected TweenAdaptive m_PositionTween;
	[SerializeField] protected TweenAdaptive m_ScaleTween;
	[SerializeField] protected Transform m_In;
	[SerializeField] protected Transform m_Out;

	protected float m_Time;
	protected bool m_Cleaning;
	protected AudioElement m_Audio;

	protected void Start()
	{
		m_Transform.gameObject.SetActive(false);

		m_Audio = SoundManager.Instance.CreateAudioLoop(MountainSounds.Eraser, transform);
	}

	public void Play()
	{
		m_Transform.gameObject.SetActive(false);
		m_Transform.gameObject.SetActive(true);

		m_Transform.position = m_In.position;
		m_PositionTween
			.Stop()
			.LocalPosition(Vector3.zero, 0.4f)
			.FinishMethod(null)
			.Go();

		m_Cleaning = true;
		m_Time = 0;

		m_ScaleTween.transform.localScale = Vector3.zero;
		m_ScaleTween
			.Stop()
			.LocalScale(new Vector3(1.7f, 1.7f, 1.7f), 0.3f)
			.Go();

		m_Audio.Pause(false);
	}

	public void Stop()
	{
		m_Audio.Pause(true);
		m_PositionTween
			.Stop()
			.Position(m_Out.position, 0.4f)
			.FinishMethod( () =>
			{
				m_Transform.gameObject.SetActive(false);
				m_Cleaning = false;
			})
			.Go();
	}

	protected void Update()
	{
		if (m_Cleaning)
		{
			// Checking before and after the increment makes Stop fire only on the frame the time
			// first passes 3.5 s. m_Cleaning stays true during the slide-out, so the check cannot
			// fire again.
			bool TimeFinished = m_Time > 3.5f;
			m_Time += Time.deltaTime;
			bool TimeFinishedNow = m_Time > 3.5f;
			if (!TimeFinished && TimeFinishedNow)
			{
				Stop();
			}
		}
	}

	protected void OnEnable()
	{
		// On the first enable m_Audio is still null, because Start creates it only after OnEnable.
		if (m_Audio != null)
		{
			m_Audio.Pause(true);
		}
		m_Cleaning = false;
		m_Transform.gameObject.SetActive(false);
	}
}
