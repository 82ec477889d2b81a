/*
 * Turns the clock's hour and minute hands to match the system's local time. FixedUpdate checks the
 * time every physics step, but only redraws when the minute changes, and calls HourDong on the
 * linked ClockClick at each full hour. RotateArrows spins both hands with tweens and blocks
 * redraws for five seconds. PostLoad clears that block and the stored minute, so the next step
 * redraws.
 */
using UnityEngine;

public class ClockTime : InteractableObject {
	[SerializeField]
	protected Transform m_Hours;
	[SerializeField]
	protected Transform m_Minutes;
	[SerializeField]
	protected ClockClick m_Clock;

	protected int m_PrevMinutes;
	protected float m_RotationBusyTime;

	protected void FixedUpdate() {
		if (m_RotationBusyTime > 0) m_RotationBusyTime -= Time.fixedDeltaTime;
		var time = System.DateTime.Now.TimeOfDay;
		// This is the number of minutes since midnight, so every new minute gives a new value.
		var mins = time.Hours * 60 + time.Minutes;
		if (m_PrevMinutes != mins && m_RotationBusyTime <= 0) {
			m_PrevMinutes = mins;
			SetTime(time.Hours, time.Minutes);
			if (time.Minutes == 0) {
				m_Clock.HourDong();
			}
		}
	}

	protected void SetTime(float h, float m) {
		// The hour hand moves part way between hours. For example, 3:30 gives h = 3.5, so the hour
		// hand is at z = -105° and the minute hand at z = -180°.
		h += (float)m / 60;
		m_Hours.localEulerAngles = new Vector3(0, 0, h * -360 / 12);
		m_Minutes.localEulerAngles = new Vector3(0, 0, m * -360 / 60);
	}

	public void RotateArrows() {
		m_RotationBusyTime = 5;
		var time = System.DateTime.Now.TimeOfDay;
		SetTime(time.Hours, time.Minutes);
		var playerHours = m_Hours.localEulerAngles;
		var playerMinutes = m_Minutes.localEulerAngles;
		// Adding whole turns keeps the same final pose, so the tweens end on the correct time.
		playerHours.z += 360 * 4;
		playerMinutes.z -= 360 * 3;
		TweenRotationLinear.Begin(m_Hours.gameObject, 1.6f, playerHours);
		TweenRotationLinear.Begin(m_Minutes.gameObject, 1.7f, playerMinutes);
	}

	public override void PostLoad() {
		m_RotationBusyTime = 0;
		m_PrevMinutes = 0;
	}
}
