/*
 * Drives a sharpening wheel whose speed, sounds, spark particles and face animation follow a small
 * state machine. A press sets BURST, which holds full speed 2. A release sets DECELERATING until
 * the speed drops below zero, and then the wheel idles. When an object tagged SharpeningEdge with
 * an "Edge" child enters, the state becomes TRIGGERED. Half a second later, SharpeningProcess
 * starts the sounds and sparks and keeps the wheel ACCELERATING. If that edge leaves after more
 * than a second, magic dust appears on it.
 */
using UnityEngine;

public class GrindWheel : InteractableObject {
	enum State {DECELERATING, ACCELERATING, TRIGGERED, BURST, IDLE}
	[SerializeField]
	protected UnityEngine.ParticleSystem m_Particle;
	[SerializeField]
	protected Animator m_Animator;
	[SerializeField]
	protected float m_Acceleration = 0.05f;
	[SerializeField]
	protected float m_Deceleration = -0.025f;

	State m_State = State.IDLE;
	AudioElement m_Audio;
	AudioElement m_SharpeningAudio;
	Transform m_Target;
	float m_Speed;
	float m_TimeEntered;

	protected override void Init() {
		base.Init();
		m_Audio = SoundManager.Instance.CreateAudioLoop(CastleSounds.Floor3.SharpeningGuns, transform, true, new PauseStopTime(0.6f));
		m_SharpeningAudio = SoundManager.Instance.CreateAudioLoop(CastleSounds.Floor3.SharpeningMetal, transform, true, new PauseStopTime(0.2f));
	}

	void Update() {
		switch (m_State) {
			case State.ACCELERATING: {
				m_Speed += m_Acceleration * Time.deltaTime;

				break;
			}
			case State.DECELERATING: {
				m_Speed += m_Deceleration * Time.deltaTime;
				// Crossing zero is the only way out of DECELERATING. It pauses both loops and
				// shows the smile.
				if (m_Speed < 0) {
					m_Animator.SetBool("Smile!", true);
					m_State = State.IDLE;
					m_Audio.Pause(true);
					m_SharpeningAudio.Pause(true);
				}
				break;
			}
			case State.BURST: {
				m_Speed = 2;
				break;
			}
		}
		// Every state except IDLE clamps the speed to 0–2 and runs SharpeningProcess each frame.
		// At 0.05 per second, getting from 0 to 2 takes 40 seconds.
		if (m_State != State.IDLE) {
			m_Speed = Mathf.Clamp(m_Speed, 0, 2);
			m_Animator.SetFloat("Speed", m_Speed);
			SharpeningProcess();
		}
	}

	public override void ActionDown(Vector3 mousePosition, int index) {
		base.ActionDown(mousePosition, index);
		m_Animator.SetBool("Smile!", false);
		// BURST sets the speed straight to 2 on every frame until the press is released.
		m_State = State.BURST;
		m_Audio.Pause(false);
	}

	public override void ActionUp(Vector3 mousePosition) {
		base.ActionUp(mousePosition);
		m_Animator.SetBool("Smile!", false);
		m_State = State.DECELERATING;
	}

	public override void ColliderEnters(PhysicsBody p) {
		var go = p.GetRoot();
		if (go.CompareTag("SharpeningEdge")) {
			// Only objects with an "Edge" child count as sharpening. The entry time starts the
			// half-second and one-second checks.
			m_Target = go.transform.Find("Edge");
			if (m_Target != null) {
				m_State = State.TRIGGERED;
				m_TimeEntered = Time.time;
			}
		}
	}

	public override void ColliderExits(PhysicsBody p) {
		var go = p.GetRoot();
		// The leaving object must carry the same Edge that was recorded on entry, so some other
		// edged object leaving does not end the sharpening.
		if (go.CompareTag("SharpeningEdge") && m_Target != null && go.transform.Find("Edge") == m_Target) {
			m_Particle.EnableEmission(false);
			// The magic dust only rewards contact that lasted longer than one second.
			if (Time.time - m_TimeEntered > 1) {
				var pos = m_Target.localPosition;
				ParticleManager.CreateEffect(ParticleType.MagicDust, new Vector3(0, pos.y, -1), go.transform, 2);
				SoundManager.Instance.CreateAudio(CastleSounds.MagicDust, 0.1f, false, transform);
			}
			m_State = State.DECELERATING;
			m_TimeEntered = 0;
			m_SharpeningAudio.Pause(true);
			m_Target = null;
		}
	}

	private void SharpeningProcess() {
		// m_TimeEntered is zeroed on exit, so without a target this check passes, but the null
		// check stops anything from happening.
		if (Time.time - m_TimeEntered > 0.5f) {
			if (m_Target != null) {
				m_SharpeningAudio.Pause(false);
				m_Audio.Pause(false);
				// The volume follows the speed: 2 gives full volume 1, and 1 gives 0.5.
				m_Audio.SetParameter(new Volume(m_Speed / 2));
				m_Particle.EnableEmission(true);
				m_State = State.ACCELERATING;
				m_Animator.SetBool("Smile!", false);
				var pos = m_Target.position.x;
				var parPos = m_Particle.transform.position;
				// Moves the sparks to the edge's world x and keeps their own y and z.
				m_Particle.transform.position = new Vector3(pos, parPos.y, parPos.z);
			}
		}
	}

	public override void ResetState() {
		base.ResetState();
		m_Audio.Pause(true);
		m_SharpeningAudio.Pause(true);
		m_Target = null;
		m_Speed = 0;
		m_State = State.IDLE;
		m_TimeEntered = 0;
		m_Animator.SetBool("Smile!", false);
		m_Animator.SetFloat("Speed", 0);
		// Advances the animator by ten seconds so the reset parameters show at once.
		m_Animator.Update(10);
	}
}
