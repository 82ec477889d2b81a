/*
 * Mount that shows its state by activating one of three child objects found by name: Folded for
 * Off, Pressed for OffButDrag and Waving for On.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class Flag : ArmsUpMount
{
	private GameObject m_FoldedFlag;
	private GameObject m_WavingFlag;
	private GameObject m_PressedFlag;

	protected override void Init ()
	{
		// The child lookups run before base.Init so the fields are already set when base code
		// runs; a missing child throws here.
		m_FoldedFlag = transform.Find ("Folded").gameObject;
		m_WavingFlag = transform.Find ("Waving").gameObject;
		m_PressedFlag = transform.Find ("Pressed").gameObject;
		base.Init ();
	}

	protected override void SetMountState (MountStates value)
	{
		m_FoldedFlag.SetActive(value == MountStates.Off);
		m_PressedFlag.SetActive(value == MountStates.OffButDrag);
		m_WavingFlag.SetActive (value == MountStates.On);
	}

	/// <summary>
	/// Public entry for changing the visuals from outside this class.
	/// </summary>
	public void SetMountStateOnSnap(MountStates value)
	{
		SetMountState (value);
	}
}
