/*
 * Moves a pair of shoe transforms, the children named "Left" and "Right", from this pickup onto a
 * character's leg bones when worn, and back again when removed. Init records each shoe's resting
 * local pose once. OnMountedSilent reparents the shoes to the ShoeTrigger legs and gives them the
 * inspector poses. OnUnMounted puts them back under this object with the recorded poses. Start and
 * OnMountedSilent each run Init if it has not run yet, so a shoe can be worn before its Start.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

public class ShoeMount : Mount
{
	/// <summary>
	/// Guards Init. Once the shoes are reparented to the legs, transform.Find would no longer
	/// locate them.
	/// </summary>
	private bool m_Initialized = false;

	private Vector3 m_LeftStartPosition = new Vector3();
	private Vector3 m_LeftStartRotation = new Vector3();
	private Vector3 m_LeftStartScale = new Vector3();

	private Vector3 m_RightStartPosition = new Vector3();
	private Vector3 m_RightStartRotation = new Vector3();
	private Vector3 m_RightStartScale = new Vector3();

	/// <summary>
	/// These are the local poses each shoe takes under its leg bone when worn. The private Start
	/// fields hold the poses restored under this object.
	/// </summary>
	public Vector3 m_LeftPosition;
	public Vector3 m_LeftRotation;
	public Vector3 m_LeftScale;

	public Vector3 m_RightPosition;
	public Vector3 m_RightRotation;
	public Vector3 m_RightScale;

	[HideInInspector]
	public Transform m_LeftShoe;
	[HideInInspector]
	public Transform m_RightShoe;
	public GameObject m_DeactivationObject;

	public AudioClip m_SlideSound;
	public bool m_EnableParticles = false;

	public override void Start()
	{
		base.Start();

		if (!this.m_Initialized)
		{
			this.Init();
		}
	}

	public void Init()
	{
		// Start scale is fixed at 3.92 on every axis rather than read from the children, so
		// OnUnMounted always returns the shoes to that size.
		this.m_LeftShoe = transform.Find("Left");
		this.m_RightShoe = transform.Find("Right");

		this.m_LeftStartPosition = m_LeftShoe.transform.localPosition;
		this.m_LeftStartRotation = m_LeftShoe.transform.localEulerAngles;
		this.m_LeftStartScale = Vector3.one * 3.92f;

		this.m_RightStartPosition = m_RightShoe.transform.localPosition;
		this.m_RightStartRotation = m_RightShoe.transform.localEulerAngles;
		this.m_RightStartScale = Vector3.one * 3.92f;

		this.m_Initialized = true;
	}

	public override void OnMountedSilent(CharacterTrigger ct)
	{
		base.OnMountedSilent (ct);
		ShoeTrigger shoeTr = ct.GetComponent<ShoeTrigger>();

		if (!this.m_Initialized)
		{
			this.Init();
		}

		// Replaces whatever clip the wearer's audio source held with this shoe's slide sound.
		ct.GetParentCharacter().GetComponent<AudioSource>().clip = m_SlideSound;

		GetComponent<Collider2D>().enabled = false;
		this.m_LeftShoe.SetParent(shoeTr.m_LeftLeg);
		this.m_RightShoe.SetParent(shoeTr.m_RightLeg);

		m_LeftShoe.transform.localPosition = m_LeftPosition;
		m_LeftShoe.transform.localEulerAngles = m_LeftRotation;
		m_LeftShoe.transform.localScale = m_LeftScale;

		m_RightShoe.transform.localPosition = m_RightPosition;
		m_RightShoe.transform.localEulerAngles = m_RightRotation;
		m_RightShoe.transform.localScale = m_RightScale;

		if (this.m_DeactivationObject != null)
		{
			this.m_DeactivationObject.SetActive(false);
		}

		// The first application only sets the flag, with no sound or particles. Every later wear
		// plays the snap sound and the effect.
		if (this.m_EnableParticles)
		{
			SoundManager.Instance.CreateAudio(CastleSounds.Snap);
			// small correction to the effect's point of origin
			ParticleManager.CreateEffect(ParticleType.ClothesWear,
			                             transform.position + new Vector3(0, -0.4f, -1),
			                             2f);
		}
		else
		{
			this.m_EnableParticles = true;
		}

		shoeTr.m_CurrentShoe = this;
	}

	public override void OnUnMounted(CharacterTrigger ct)
	{
		base.OnUnMounted(ct);
		// Makes the pickup grabbable again after OnMountedSilent turned its colliders off.
		GetComponent<Collider2D>().enabled = true;
		
		m_LeftShoe.SetParent(transform);
		m_RightShoe.SetParent(transform);
		m_LeftShoe.transform.localPosition = m_LeftStartPosition;
		m_LeftShoe.transform.localEulerAngles = m_LeftStartRotation;
		m_LeftShoe.transform.localScale = m_LeftStartScale;

		m_RightShoe.transform.localPosition = m_RightStartPosition;
		m_RightShoe.transform.localEulerAngles = m_RightStartRotation;
		m_RightShoe.transform.localScale = m_RightStartScale;

		transform.localScale = Vector3.one;
		transform.localEulerAngles = Vector3.zero;

		if (this.m_DeactivationObject != null)
		{
			this.m_DeactivationObject.SetActive(true);
		}

		// After the poses are restored, the pickup has identity scale and rotation and is dropped
		// 0.6 units below where it was.
		transform.position -= Vector3.up * 0.6f;
	}
}
