using UnityEngine;
using System.Linq;

public class CharacterStanding : CharacterInGUI {

	private GameObject[] m_FoamEffect;

	private CharacterDragging m_Dragging;

	public bool m_LockedAnimation;
	public int m_IdleIndex;

	protected bool m_ZetLock = false;

	public void LockZet(bool l)
	{
		m_ZetLock = l;
	}

	public bool GetLockZet()
	{
		return m_ZetLock;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		if(m_Emotions != null)
			StartCoroutine(m_Emotions.InitEyeBlinking());
		
		m_Animator.SetInteger("IdleIndex", m_IdleIndex);
		m_Animator.SetInteger("DanceIndex", m_Parameters.m_DanceIndex);

		if(m_InGUI)
			EnableStaticIdle(true);
	}

	public override void Start()
	{
		if(!m_ZetLock)
		{
			var scale = transform.localScale;
			scale.z = 0.05f;
			transform.localScale = scale;
		}
		
		base.Start();

		m_Dragging = new CharacterDragging(this);
		m_Emotions = new CharacterEmotionsBase(this);

		if(m_InGUI)
			EnableStaticIdle(true);
	}

	public override void ActionDown(Vector3 mousePosition, int index)
	{
		base.ActionDown(mousePosition, index);

		if(!m_InGUI)
		{
			StopAllCoroutines();

			if(!m_LockedAnimation)
				StartCoroutine(m_Dragging.MoveToLayerWeight(1f));
		}

		ArrowAUM.StopBowShootAnimationIfNeeded(this);
	}

	public override void ActionStay(Vector3 mousePosition)
	{
		base.ActionStay(mousePosition);

		if(!m_LockedAnimation)
			m_Dragging.ProcessDragging();
	}

	public override void ActionUp(Vector3 mousePosition)
	{
		base.ActionUp(mousePosition);

		StopAllCoroutines();
		StartCoroutine(m_Dragging.MoveToLayerWeight(0f));

		ArrowAUM.StartBowShootAnimationIfNeeded(this);
	}

	protected override void MoveCharacterToGame(Vector3 mousePosition)
	{
		base.MoveCharacterToGame(mousePosition);
		StartCoroutine(m_Dragging.MoveToLayerWeight(1f));
	}

	public override void OnActionStayReceived()
	{
		base.OnActionStayReceived();

		if(m_MovedToGame)
			m_Dragging.ProcessDragging();
	}

	public override void SetDance(InstrumentAM instrument, bool value)
	{
		base.SetDance(instrument, value);

		bool dancing = (m_Instruments.Count > 0 && m_LeftLegTrigger.GetMounted() == null);

		m_Animator.SetInteger("IdleIndex", dancing ? -1 : m_IdleIndex);
		m_Animator.SetBool("Dance", dancing);
	}

	public override void EnableStaticIdle(bool value)
	{
		m_Animator.SetInteger("IdleIndex", value ? -1 : m_IdleIndex);
		m_Animator.SetBool("IdleStatic", value);
	}

	protected override void CreateWetnessEffect()
	{
		m_WetEffect = ParticleManager.CreateEffect(ParticleType.WetParticle, new Vector3(0f, 0.346f, -0.01f), Vector3.one, 
				transform.Find("Body1/Spine1"), -1f);

		var shape = m_WetEffect.GetComponent<ParticleSystem>().shape;
		var main = m_WetEffect.GetComponent<ParticleSystem>().main;

		shape.scale = new Vector3(1.17f, 0.85304f, 0.01f);
		main.startLifetime = 1.6f;
	}

	public override void InitComponents()
	{
		base.InitComponents();

		m_Components.Add(2, transform.Find("Body0"));
		m_Components.Add(3, transform.Find("Body1/BodySprite"));
		m_Components.Add(4, transform.Find("Body1/BodySprite2"));
		m_Components.Add(5, transform.Find("Skirt"));
		m_Components.Add(6, transform.Find("Body1/SkirtBody"));
		m_Components.Add(7, transform.Find("Body1/RightLeg1 1/RightSprite1"));
		m_Components.Add(8, transform.Find("Body1/RightLeg1 1/RightLeg2 1/RightSprite2"));
		m_Components.Add(81, transform.Find("Body1/RightLeg1 1/RightLeg2 1/RightLeg3 1/RightSprite3"));
		m_Components.Add(9, transform.Find("Body1/LeftLeg1 1/LeftSprite1"));
		m_Components.Add(10, transform.Find("Body1/LeftLeg1 1/LeftLeg2 1/LeftSprite2"));
		m_Components.Add(101, transform.Find("Body1/LeftLeg1 1/LeftLeg2 1/LeftLeg3 1/LeftSprite3"));
		m_Components.Add(11, transform.Find("Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftSprite1"));
		m_Components.Add(12, transform.Find("Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftArm2 1/LeftSprite2"));
		m_Components.Add(121, transform.Find("Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftArm2 1/LeftArm3 1/LeftSprite3"));
		m_Components.Add(13, transform.Find("Body1/Spine1/Spine2/Spine3/RightArm1 1/RightSprite1"));
		m_Components.Add(14, transform.Find("Body1/Spine1/Spine2/Spine3/RightArm1 1/RightArm2 1/RightSprite2"));
		m_Components.Add(141, transform.Find("Body1/Spine1/Spine2/Spine3/RightArm1 1/RightArm2 1/RightArm3 1/RightSprite3"));
		m_Components.Add(15, transform.Find("Body1/Spine1/Spine2/Spine3/RightArm1 1/RightArm2 1/RightArm3 1").GetComponent<CharacterTrigger>());
		m_Components.Add(16, transform.Find("Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftArm2 1/LeftArm3 1").GetComponent<CharacterTrigger>());
		m_Components.Add(17, transform.Find("Body1/LeftLeg1 1/LeftLeg2 1/LeftLeg3 1").GetComponent<CharacterTrigger>());
		m_Components.Add(18, transform.Find("Body1/BodyTrigger").GetComponent<CharacterTrigger>());
		m_Components.Add(19, GetComponent<BoxCollider2D>());
	}

	protected virtual int m_FoamSize { get { return 2; } }

	/// <summary>
	/// Gets the body transform which is responsible for general clothes.
	/// </summary>
	/// <value>The body skin.</value>
	public Transform m_BodySkin { get { return Get<Transform>(2); } }
	/// <summary>
	/// Gets the body sprite.
	/// </summary>
	/// <value>The M body sprite.</value>
	public Transform m_BodySprite { get { return Get<Transform>(3); } }
	/// <summary>
	/// Gets the second body sprite.
	/// </summary>
	/// <value>The M body sprite2.</value>
	public Transform m_BodySprite2 { get { return Get<Transform>(4); } }
	/// <summary>
	/// Gets the skirt.
	/// </summary>
	/// <value>The skirt.</value>
	public Transform m_Skirt { get { return Get<Transform>(5); } }
	/// <summary>
	/// Gets the skirt bone.
	/// </summary>
	/// <value>The skirt bone.</value>
	public Transform m_SkirtBone { get { return Get<Transform>(6); } }

	/// <summary>
	/// Gets the right leg sprite.
	/// </summary>
	/// <value>The right leg sprite.</value>
	public Transform m_LegRightSprite1 { get { return Get<Transform>(7); } }
	/// <summary>
	/// Gets the right leg sprite2.
	/// </summary>
	/// <value>The right leg sprite2.</value>
	public Transform m_LegRightSprite2 { get { return Get<Transform>(8); } }
	/// <summary>
	/// Gets the right leg sprite3.
	/// </summary>
	/// <value>The right leg sprite3.</value>
	public Transform m_LegRightSprite3 { get { return Get<Transform>(81); } }
	/// <summary>
	/// Gets the left leg sprite.
	/// </summary>
	/// <value>The left leg sprite.</value>
	public Transform m_LegLeftSprite1 { get { return Get<Transform>(9); } }
	/// <summary>
	/// Gets the left leg sprite2.
	/// </summary>
	/// <value>The left leg sprite2.</value>
	public Transform m_LegLeftSprite2 { get { return Get<Transform>(10); } }
	/// <summary>
	/// Gets the left leg sprite3.
	/// </summary>
	/// <value>The left leg sprite3.</value>
	public Transform m_LegLeftSprite3 { get { return Get<Transform>(101); } }

	/// <summary>
	/// Gets the left arm sprite.
	/// </summary>
	/// <value>The left arm sprite.</value>
	public Transform m_ArmLeftSprite1 { get { return Get<Transform>(11); } }
	/// <summary>
	/// Gets the left arm sprite2.
	/// </summary>
	/// <value>The left arm sprite2.</value>
	public Transform m_ArmLeftSprite2 { get { return Get<Transform>(12); } }
	/// <summary>
	/// Gets the left arm sprite3.
	/// </summary>
	/// <value>The left arm sprite3.</value>
	public Transform m_ArmLeftSprite3 { get { return Get<Transform>(121); } }

	/// <summary>
	/// Gets the right arm sprite.
	/// </summary>
	/// <value>The right arm sprite.</value>
	public Transform m_ArmRightSprite1 { get { return Get<Transform>(13); } }
	/// <summary>
	/// Gets the right arm sprite2.
	/// </summary>
	/// <value>The right arm sprite2.</value>
	public Transform m_ArmRightSprite2 { get { return Get<Transform>(14); } }
	/// <summary>
	/// Gets the right arm sprite3.
	/// </summary>
	/// <value>The right arm sprite3.</value>
	public Transform m_ArmRightSprite3 { get { return Get<Transform>(141); } }

	/// <summary>
	/// Gets the right arm trigger.
	/// </summary>
	/// <value>The M right trigger.</value>
	public CharacterTrigger m_RightTrigger { get { return Get<CharacterTrigger>(15); } }
	/// <summary>
	/// Gets the left arm trigger.
	/// </summary>
	/// <value>The M left trigger.</value>
	public CharacterTrigger m_LeftTrigger { get { return Get<CharacterTrigger>(16); } }
	public CharacterTrigger m_LeftLegTrigger { get { return Get<CharacterTrigger>(17); } }
	/// <summary>
	/// Gets the body trigger.
	/// </summary>
	/// <value>The M body trigger.</value>
	public CharacterTrigger m_BodyTrigger { get { return Get<CharacterTrigger>(18); } }
	/// <summary>
	/// Gets the collider.
	/// </summary>
	/// <value>The M collider.</value>
	public BoxCollider2D m_Collider { get { return Get<BoxCollider2D>(19); } }

	public DataCharacter m_Parameters { get { return GetConvertedParameters<DataCharacter>(); } }

}
