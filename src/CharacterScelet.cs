/*
 * Holds references to a character rig: the model root, top transform, leg, arm and hand segments
 * with their sprites, body, coat and skirt transforms, and the hand, left-leg and body triggers.
 * The references are set in the inspector or by the AutoFound button, which looks up fixed child
 * paths under "Scaler/Model". The AutoDeparts button adds DepartMarker components to the two hand
 * triggers. Other components read the hand and body triggers from here. Awake is overridden with
 * an empty body, so no base Awake runs, and ResetState only re-activates the skirt.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class CharacterScelet : InteractableObject
{
	/// <summary>
	/// Model root, which AutoFound finds at Scaler/Model; every other path lookup also starts under
	/// this child.
	/// </summary>
	public Transform m_Model;

	public Transform m_Top;

	/// <summary>
	/// The segment numbers 1 to 3 follow depth in the leg chain: Leg2 sits under the second joint
	/// and Leg3 under the third.
	/// </summary>
	public Transform m_LegR1;

	public Transform m_LegR2;

	public Transform m_LegR3;

	public Transform m_LegL1;

	public Transform m_LegL2;

	public Transform m_LegL3;

	public Transform m_ArmL1;

	public Transform m_ArmL2;

	public Transform m_ArmLHand;

	public Transform m_ArmR1;

	public Transform m_ArmR2;

	public Transform m_ArmRHand;

	public Transform m_BodySkin;

	public Transform m_BodySprite;

	public Transform m_BodySprite2;

	public Transform m_BodyCoatRoot;

	public Transform m_BodyCoat;

	public Transform m_Skirt;

	public Transform m_SkirtBone;

	/// <summary>
	/// These sprite transforms are siblings of the matching segment transforms, placed under the
	/// same joint of each limb chain.
	/// </summary>
	public Transform m_LegRightSprite1;

	public Transform m_LegRightSprite2;

	public Transform m_LegRightSprite3;

	public Transform m_LegLeftSprite1;

	public Transform m_LegLeftSprite2;

	public Transform m_LegLeftSprite3;

	public Transform m_ArmLeftSprite1;

	public Transform m_ArmLeftSprite2;

	public Transform m_ArmLeftSprite3;

	public Transform m_ArmRightSprite1;

	public Transform m_ArmRightSprite2;

	public Transform m_ArmRightSprite3;

	public CharacterTriggerHand m_RightTrigger;

	public CharacterTriggerHand m_LeftTrigger;

	public CharacterTrigger m_LeftLegTrigger;

	public CharacterTriggerBody m_BodyTrigger;

	/// <summary>
	/// Each _Bone field points at the top joint of a limb chain, which is the parent of segment 1
	/// and not segment 1 itself.
	/// </summary>
	public Transform m_LegR1_Bone;

	public Transform m_LegL1_Bone;

	public Transform m_ArmR1_Bone;

	public Transform m_ArmL1_Bone;

	[Button("Temp create")]
	protected void TempCreate()
	{
	}

	/// <summary>
	/// Adds a marker only to a hand trigger that has none, so pressing the button again never
	/// duplicates it. Both hand trigger fields must already be set, and the leg and body triggers
	/// get no marker.
	/// </summary>
	[Button("Auto Departs")]
	protected void AutoDeparts()
	{
		if (m_RightTrigger.GetComponent<DepartMarker>() == null)
		{
			DepartMarker departMarker = m_RightTrigger.gameObject.AddComponent<DepartMarker>();
			departMarker.Name = "RightTrigger";
		}
		if (m_LeftTrigger.GetComponent<DepartMarker>() == null)
		{
			DepartMarker departMarker2 = m_LeftTrigger.gameObject.AddComponent<DepartMarker>();
			departMarker2.Name = "LeftTrigger";
		}
	}

	/// <summary>
	/// Transform.Find returns null for a path that does not exist, so a rig lacking any of these
	/// children ends with that field null, overwriting any value assigned by hand. The paths use
	/// the child names exactly as they stand, spaces included.
	/// </summary>
	[Button("Auto Referiences")]
	protected void AutoFound()
	{
		m_Model = base.transform.Find("Scaler/Model");
		m_Top = base.transform.Find("Scaler/Model/TopTransform");
		m_LegR1 = base.transform.Find("Scaler/Model/Body1/RightLeg1 1/Leg1");
		m_LegR2 = base.transform.Find("Scaler/Model/Body1/RightLeg1 1/RightLeg2 1/Leg2");
		m_LegR3 = base.transform.Find("Scaler/Model/Body1/RightLeg1 1/RightLeg2 1/RightLeg3 1/Leg3");
		m_LegL1 = base.transform.Find("Scaler/Model/Body1/LeftLeg1 1/Leg1");
		m_LegL2 = base.transform.Find("Scaler/Model/Body1/LeftLeg1 1/LeftLeg2 1/Leg2");
		m_LegL3 = base.transform.Find("Scaler/Model/Body1/LeftLeg1 1/LeftLeg2 1/LeftLeg3 1/Leg3");
		m_ArmL1 = base.transform.Find("Scaler/Model/Body1/Spine1/Spine2/Spine3/LeftArm1 1/Arm1");
		m_ArmL2 = base.transform.Find("Scaler/Model/Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftArm2 1/Arm2");
		// The hand is reached through the H1 child, while the third arm sprite below is reached
		// through H2.
		m_ArmLHand = base.transform.Find("Scaler/Model/Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftArm2 1/LeftArm3 1/H1/Hand");
		m_ArmR1 = base.transform.Find("Scaler/Model/Body1/Spine1/Spine2/Spine3/RightArm1 1/Arm1");
		m_ArmR2 = base.transform.Find("Scaler/Model/Body1/Spine1/Spine2/Spine3/RightArm1 1/RightArm2 1/Arm2");
		m_ArmRHand = base.transform.Find("Scaler/Model/Body1/Spine1/Spine2/Spine3/RightArm1 1/RightArm2 1/RightArm3 1/H1/Hand");
		m_BodySkin = base.transform.Find("Scaler/Model/Body0");
		m_BodySprite = base.transform.Find("Scaler/Model/Body1/BodySprite/BodySpriteRoot/GameObject");
		m_BodySprite2 = base.transform.Find("Scaler/Model/Body1/BodySprite2");
		m_BodyCoatRoot = base.transform.Find("Scaler/Model/Body1/Spine1/Spine2/BodyCoat");
		m_BodyCoat = base.transform.Find("Scaler/Model/Body1/Spine1/Spine2/BodyCoat/BodyCoatSprite");
		m_Skirt = base.transform.Find("Scaler/Model/Skirt");
		m_SkirtBone = base.transform.Find("Scaler/Model/Body1/SkirtBody");
		m_LegRightSprite1 = base.transform.Find("Scaler/Model/Body1/RightLeg1 1/RightSprite1");
		m_LegRightSprite2 = base.transform.Find("Scaler/Model/Body1/RightLeg1 1/RightLeg2 1/RightSprite2");
		m_LegRightSprite3 = base.transform.Find("Scaler/Model/Body1/RightLeg1 1/RightLeg2 1/RightLeg3 1/RightSprite3");
		m_LegLeftSprite1 = base.transform.Find("Scaler/Model/Body1/LeftLeg1 1/LeftSprite1");
		m_LegLeftSprite2 = base.transform.Find("Scaler/Model/Body1/LeftLeg1 1/LeftLeg2 1/LeftSprite2");
		m_LegLeftSprite3 = base.transform.Find("Scaler/Model/Body1/LeftLeg1 1/LeftLeg2 1/LeftLeg3 1/LeftSprite3");
		m_ArmLeftSprite1 = base.transform.Find("Scaler/Model/Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftSprite1");
		m_ArmLeftSprite2 = base.transform.Find("Scaler/Model/Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftArm2 1/LeftSprite2");
		m_ArmLeftSprite3 = base.transform.Find("Scaler/Model/Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftArm2 1/LeftArm3 1/H2/LeftSprite3");
		m_ArmRightSprite1 = base.transform.Find("Scaler/Model/Body1/Spine1/Spine2/Spine3/RightArm1 1/RightSprite1");
		m_ArmRightSprite2 = base.transform.Find("Scaler/Model/Body1/Spine1/Spine2/Spine3/RightArm1 1/RightArm2 1/RightSprite2");
		m_ArmRightSprite3 = base.transform.Find("Scaler/Model/Body1/Spine1/Spine2/Spine3/RightArm1 1/RightArm2 1/RightArm3 1/H2/RightSprite3");
		// The bone lookups stop at the joint transform itself, one level above the segment found
		// earlier.
		m_LegR1_Bone = base.transform.Find("Scaler/Model/Body1/RightLeg1 1");
		m_LegL1_Bone = base.transform.Find("Scaler/Model/Body1/LeftLeg1 1");
		m_ArmR1_Bone = base.transform.Find("Scaler/Model/Body1/Spine1/Spine2/Spine3/RightArm1 1");
		m_ArmL1_Bone = base.transform.Find("Scaler/Model/Body1/Spine1/Spine2/Spine3/LeftArm1 1");
	}

	protected override void Awake()
	{
	}

	public override void ResetState()
	{
		// Some rigs have no skirt, hence the null check; this step only shows the skirt and never
		// hides it.
		if (m_Skirt != null)
		{
			m_Skirt.gameObject.SetActive(value: true);
		}
	}
}
