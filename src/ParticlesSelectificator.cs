/*
 * Pauses the listed particle systems in the selection menu and plays them in game. m_InGui makes
 * OnEnable apply the pause again, and ResetState clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticlesSelectificator : SelificatorBase
{
	[SerializeField]
	protected List<ParticleSystem> m_Systems;
	protected bool m_InGui;

	protected void OnEnable()
	{
		if(m_InGui)
			SetGui();
	}

	public override void SetGui ()
	{
		m_InGui = true;
		foreach (var sys in m_Systems)
			sys.Pause ();
	}

	public override void SetGame ()
	{
		m_InGui = false;
		foreach (var sys in m_Systems)
			sys.Play ();
	}

	public override void ResetState ()
	{
		base.ResetState ();
		m_InGui = false;
	}
}
