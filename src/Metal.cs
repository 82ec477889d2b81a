using System.Collections;
using UnityEngine;

/// <summary>
/// A snappable metal piece that glows red while held by a KalveSH. Snapping it there starts steam
/// and tweens its _Color and _AddColor to red over 1.5 seconds. Releasing it starts a ten-second
/// timer, after which it cools back to white. Snapping it again during the timer cancels the timer.
/// ResetState cools it instantly.
/// </summary>
public class Metal : Snapper {
	[SerializeField]
	protected Animator m_Animator;
	[SerializeField]
	protected ParticleSystem m_SteamParticle;
	[SerializeField]
	protected bool m_Gold;
	[SerializeField]
	protected Renderer m_Renderer;

	/// <summary>
	/// This flag makes SetRed and UnsetRed act only on a real change, so repeated snaps or releases
	/// don't restart the tweens.
	/// </summary>
	public bool m_IsRed;

	public override void OnSnappedSilent(SnapperHolder snapperHolder) {
		base.OnSnappedSilent(snapperHolder);
		if (snapperHolder is KalveSH) {
			// Cancels a cool-down left from an earlier release, so the piece doesn't cool while it
			// is in the fire.
			StopAllCoroutines();
			SetRed();
		}
	}

	public override void OnReleased(SnapperHolder sh) {
		if (sh is KalveSH) {
			StartCoroutine(ResetTimerMethod());
		}
		base.OnReleased(sh);
	}

	protected void SetRed() {
		if (!m_IsRed) {
			m_SteamParticle.EnableEmission(true);
			m_IsRed = true;
			// The tweens start from the current material colors, so heating during a cool-down
			// continues from the half-cooled color.
			var currentColor = (Color32)m_Renderer.material.GetColor("_Color");
			var currentAddColor = (Color32)m_Renderer.material.GetColor("_AddColor");
			TweenMaterialPropertyColor.Begin(
				m_Renderer.gameObject,
				new string[] {"_Color", "_AddColor"},
				1.5f,
				new Color32[] {currentColor, currentAddColor},
				new Color32[] {new Color32(255, 141, 141, 255), new Color32(163, 37, 37, 0)},
				1);
		}
	}

	public void UnsetRed(bool fast) {
		if (m_IsRed) {
			m_IsRed = false;
			m_SteamParticle.EnableEmission(false);
			// The fast path sets the final colors at once and starts no tween.
			if (fast) {
				m_Renderer.material.SetColor("_Color", Color.white);
				m_Renderer.material.SetColor("_AddColor", new Color32(0, 0, 0, 0));
			} else {
				var currentColor = (Color32)m_Renderer.material.GetColor("_Color");
				var currentAddColor = (Color32)m_Renderer.material.GetColor("_AddColor");
				TweenMaterialPropertyColor.Begin(
					m_Renderer.gameObject,
					new string[] {"_Color", "_AddColor"},
					1.5f,
					new Color32[] {currentColor, currentAddColor},
					new Color32[] {Color.white, new Color32(0, 0, 0, 0)},
					1);
			}
		}
	}

	IEnumerator ResetTimerMethod() {
		yield return new WaitForSeconds(10);
		UnsetRed(false);
	}

	public void PlayHitAnimation() {
		m_Animator.SetTrigger("Hit");
	}

	public bool IsGold() {
		return m_Gold;
	}

	public override void ResetState() {
		base.ResetState();
		UnsetRed(true);
	}
}
