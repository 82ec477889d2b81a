using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A draggable cloud whose looping sound plays only while it is held and whose circle collider is
/// refreshed every second. A removal timer starts on Start and again on each release, and each
/// press cancels it. When the timer ends and a RandomZigZagEntity is present, the cloud is sent 5
/// units up and destroyed on arrival.
/// </summary>
public class Cloud : InteractableObject
{
	[SerializeField]
	protected bool m_CrossFadeAnimation;

	[SerializeField]
	protected Animation m_Animation;

	[SerializeField]
	protected string m_AnimationName;

	[SerializeField]
	protected string m_AnimationIdleName;

	[SerializeField]
	protected PhysicsSingleCircle m_Collider;

	[SerializeField]
	protected SoundType m_CloudSound;

	private Coroutine m_DestroyCoroutine;

	private AudioElement m_CloudAudio;

	private float m_OriginalZ;

	public override void Start()
	{
		base.Start();
		StartCoroutine(RefreshColliders());
		m_DestroyCoroutine = StartCoroutine(DelayedDestroy());
		m_CloudAudio = SoundManager.Instance.CreateAudioLoop(m_CloudSound, base.transform, mixerMusic: true);
		// The scale is reset to one whatever it was spawned with.
		base.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	public override void ActionDown(Vector3 mousePosition, int index)
	{
		base.ActionDown(mousePosition, index);
		m_CloudAudio?.Pause(false);
		m_Animation.Play(m_AnimationName);
		// The field is set in Start, so this check only matters for a press that comes before
		// Start.
		if (m_DestroyCoroutine != null)
		{
			StopCoroutine(m_DestroyCoroutine);
		}
	}

	public override void ActionUp(Vector3 mousePosition)
	{
		base.ActionUp(mousePosition);
		if (m_CrossFadeAnimation)
		{
			m_Animation.CrossFade(m_AnimationIdleName);
		}
		else
		{
			m_Animation.Play(m_AnimationIdleName);
		}
		m_DestroyCoroutine = StartCoroutine(DelayedDestroy());
		// Releasing pauses the loop again, so the cloud is only audible while held.
		m_CloudAudio?.Pause(true);
	}

	public override void PreSave()
	{
		// Before saving, the cloud is unregistered from the dynamic object registry and destroyed,
		// so the save runs without it registered.
		RegisterManager.Instance.GetComponent<DynamicObjectsRegistrator>().Unregister(GetComponent<DynamicObject>());
		Destroy(base.gameObject);
		base.PreSave();
	}

	private IEnumerator RefreshColliders()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			m_Collider.Refresh();
		}
	}

	private IEnumerator DelayedDestroy()
	{
		yield return new WaitForSeconds(10f);
		// Without a RandomZigZagEntity the coroutine ends and the cloud stays.
		if (GetComponent<RandomZigZagEntity>() != null)
		{
			GetComponent<RandomZigZagEntity>().SetFinalPosition(base.transform.position + new Vector3(0f, 5f, 0f), delegate
			{
				UnityEngine.Object.Destroy(base.gameObject);
			});
		}
	}

	public void SaveOriginalZ(float z)
	{
		m_OriginalZ = z;
	}

	public float GetOriginalZ()
	{
		return m_OriginalZ;
	}
}
