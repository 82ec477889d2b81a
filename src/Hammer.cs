/*
 * Hammer tool that strikes metal it touches while held and, for objects whose HammerHit has a
 * prefab, turns them into that prefab. ColliderEnters takes a target only while pressed and
 * disables its snapping bodies. ActionStay then keeps the animated head tweened toward that
 * target. ChangeItem waits out the hit, spawns effects, creates the prefab instance at the
 * target's position and destroys the target. Releasing, leaving the target, or a reset all go
 * through StopAction, which clears the target and returns the head.
 */
using UnityEngine;
using System.Collections;

public class Hammer : ObjectInstanceCreator
{
	[SerializeField]
	protected Transform				m_OffsetTransform;
	[SerializeField]
	protected Animator				m_Animator;
	[SerializeField]
	protected Vector3				m_Offset;
	private Transform				m_Target;

	public override void ActionDown(Vector3 mousePosition, int index)
	{
		// The base ActionDown is not called; only the pressed flag is set, and ColliderEnters
		// checks it.
		m_Pressed = true;
	}

	public override void ActionStay(Vector3 mousePosition)
	{
		base.ActionStay (mousePosition);
		if (m_Target != null)
		{
            // Reissued each frame with Stop first, so the 0.1 s tween keeps chasing a target that
            // moves.
            TweenAdaptive.Begin(m_OffsetTransform.gameObject)
                .Stop()
                .LocalPosition(GetOffsetPosition(), 0.1f)
                .Go();
		}
	}

	public override void ActionUp(Vector3 mousePosition)
	{
		base.ActionUp(mousePosition);
		StopAction(false);
	}

	protected void StopAction(bool silent)
	{
		// Clearing the target first restores the snap bodies that SetTarget disabled.
		SetTarget(null);
		m_Animator.SetBool ("Hit", false);
        TweenAdaptive.Begin(m_OffsetTransform.gameObject)
            .LocalPosition(Vector3.zero, silent ? 0.005f : 0.2f)
            .Go();
        // Cancels a pending ChangeItem, so leaving before it ends creates nothing.
        StopAllCoroutines ();
	}

	protected void SetTarget (Transform target)
	{
		// Snapper and SnapperHolder bodies are re-enabled on the old target and disabled on the
		// new one under the "hittarget" key, so an object being hammered cannot snap or be
		// snapped.
		if (m_Target != null)
		{
            m_Target.StaticRunChilds<PhysicsBody>((PhysicsBody b) =>
                {
                    if (b.GetBodyType () == PhysicsBodyType.SnapperHolder || b.GetBodyType () == PhysicsBodyType.Snapper) {
                        b.EnableBy (true, "hittarget");
                    }
                });
		}
		m_Target = target;
		if (target != null)
		{
            target.StaticRunChilds<PhysicsBody>((PhysicsBody b) =>
                {
                    if (b.GetBodyType() == PhysicsBodyType.SnapperHolder || b.GetBodyType() == PhysicsBodyType.Snapper) {
                        b.EnableBy(false, "hittarget");
                    }
                });
		}
	}

	public override void ColliderEnters(PhysicsBody p)
	{
		if (m_Pressed)
		{
			Transform root = p.GetRoot().transform;
			// A new target is taken only when none is held or the current one has no prefab, so an
			// object being transformed is never replaced.
			if (m_Target == null || m_Target.GetComponent<HammerHit> ().GetPrefab() == null) {
				if (CheckMetalAvailability (root)) {
					SetTarget (root);
					m_Animator.SetBool ("Hit", true);
					// Restarts the conversion timer for the new target.
					StopAllCoroutines ();
					if (root.GetComponent<HammerHit> ().GetPrefab () != null) {
						StartCoroutine (ChangeItem ());
					}
				}
			}
		}
	}

	public override void ColliderExits(PhysicsBody p)
	{
		if (p.GetRoot().transform == m_Target)
		{
			StopAction(false);
		}
	}

	private Vector3 GetOffsetPosition()
	{
		// Example: target at (2,1,5), hammer at the origin and m_Offset (0,0.5,0) give (2,1.5,0);
		// z is flattened and the result is used as the head's local position.
		Vector3 offsetPosition = m_Target.transform.position + m_Offset - transform.position;
		offsetPosition.z = 0;
		return offsetPosition;
	}

	protected void AnimateMetal()
	{
		// Does nothing without a target.
		if(m_Target != null)
			m_Target.StaticRun<Metal>((Metal m)=> m.PlayHitAnimation());
	}

	private IEnumerator ChangeItem ()
	{
		yield return new WaitForSeconds (1.25f);
		HintsManager.Instance.FinalizeKey ("MetalDynamic");
		ParticleManager.CreateEffect (ParticleType.KalveCreation, m_Target.transform.position - Vector3.forward, 2f);
		SoundManager.Instance.CreateAudio (CastleSounds.MagicDust, 0f, false, transform, true);
		yield return new WaitForSeconds (0.2f);
		m_Animator.SetBool ("Hit", false);
        TweenAdaptive.Begin(m_OffsetTransform.gameObject)
            .LocalPosition(Vector3.zero, 0.2f)
            .Go();
        // Runs while m_Target is still set, which the CreateObject override needs to read the
        // HammerHit prefab.
        CreateObjectInstance (m_Target.transform.position, -1);

		// Kept locally because StopAction clears m_Target before the object is destroyed.
		Transform target = m_Target; 
		StopAction (false);
        GameObjectHelper.Destroy(target.gameObject);

	}

	public override GameObject CreateObject()
	{
		return CreateObject(m_Target.GetComponent<HammerHit>().GetPrefab());
	}

	/// <summary>
	/// Rejects objects without HammerHit, mounted ArmsUpMounts, snappers held by any holder other
	/// than a PriekalasSH, and holders that have something snapped in.
	/// </summary>
	protected bool CheckMetalAvailability(Transform root)
	{
		if (root.GetComponent<HammerHit> () == null)
			return false;

		if (root.GetComponent<ArmsUpMount> () != null && root.GetComponent<ArmsUpMount> ().IsMounted ())
			return false;

		if (root.GetComponent<Snapper> () != null && root.GetComponent<Snapper> ().GetSnapperHolder () != null && !(root.GetComponent<Snapper> ().GetSnapperHolder () is PriekalasSH))
			return false;

		if (root.GetComponent<SnapperHolder> () != null && root.GetComponent<SnapperHolder> ().GetAnySnappedSnapper () != null)
			return false;

		return true;
	}

	public override void ResetState ()
	{
		base.ResetState ();
		// A silent stop returns the head almost at once.
		StopAction (true);
	}
		

}
