/*
 * A machine that plays a process animation when pressed. The animation's "Create" keyframe spawns
 * an object under m_CloudParent with its physics turned off. The "Release" keyframe moves the
 * first child out to the floor's dynamic objects, turns its physics back on and starts a PostDrag
 * placement on it.
 */
using UnityEngine;

public class BubbleMashine : ObjectInstanceCreator
{
	[SerializeField]
	protected Animation m_Animation;

	[SerializeField]
	protected Transform m_CloudParent;

	public override void ActionDown(Vector3 mousePosition, int index)
	{
		base.ActionDown(mousePosition, index);
		if (!m_Animation.isPlaying)
		{
			// The sound plays only when no animation is already running, so presses during a
			// running cycle add no second sound.
			SoundManager.Instance.CreateAudio(MountainSounds.Floor3.CloudsMachine, 0f, loop: false, base.transform);
		}
		m_Animation.Play("BubbleMachineProcess");
	}

	public override void AnimationKeyFrame(string key)
	{
		if (key == "Create")
		{
			GameObject gameObject = CreateObject();
			gameObject.transform.SetParent(m_CloudParent);
			gameObject.transform.localPosition = Vector3.zero;
			// Physics is turned off under this object's hash-code key, and Release turns it back
			// on with the same key.
			gameObject.GetComponent<InteractableObject>().RunChilds(delegate(PhysicsBody b)
			{
				b.EnableBy(false, GetHashCode().ToString());
			});
		}
		if (key == "Release")
		{
			m_Animation.Play("BubbleMachineIdle");
			// Release also runs from OnEnable, when there may be no spawned child yet.
			if (m_CloudParent.childCount == 0)
			{
				return;
			}
			Transform child = m_CloudParent.GetChild(0);
			child.SetParent(DestinationManager.Instance.m_FloorDynamicObjects[2]);
			// This pushes the released object back in local z by 10 plus m_Index modulo 5; for
			// example, an index of 7 moves it back 12.
			child.localPosition -= new Vector3(0f, 0f, 10 + m_Index % 5);
			// The pushed-back z is stored on the Cloud so it can be read later through
			// GetOriginalZ.
			child.GetComponent<Cloud>().SaveOriginalZ(child.localPosition.z);
			child.GetComponent<InteractableObject>().RunChilds<PhysicsBody>(delegate(PhysicsBody b)
			{
				b.EnableBy(true, GetHashCode().ToString());
			});
			child.GetComponent<BehaviourModelBase>().CreatePlacementModel("PostDrag", string.Empty);
		}
	}

	private void OnEnable()
	{
		AnimationKeyFrame("Release");
	}

	protected override GameObject CreateObjectInstance(Vector3 mousePosition, int fingerIndex)
	{
		return null;
	}
}
