/*
 * A dragged brush that, once it has paste, brushes a MouthEater it touches: particles and sound
 * run while they overlap. Two seconds of real movement remove the paste, show magic dust and make
 * the character smile. Whether paste is present is the only saved state.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class ToothBrush : LoopSoundWhileDragging
{
	[SerializeField]
	protected ParticleSystem m_Particle;
	[SerializeField]
	protected GameObject m_PastaObject;
	/// <summary>
	/// Seconds of movement counted in ActionStay; it resets on every press and stops growing once
	/// it reaches 2.
	/// </summary>
	private float m_BrushTimer = 0;
	private bool m_HasToothpaste;
	private Vector3 m_PrevPosition;
	private MouthEater m_CurrentMouth;

	protected override void Init ()
	{
		base.Init();
		if(m_Audio != null)
		{
			m_Audio.SetParameter(new VolumeTime(0.2f));
		}
		EnableToothPaste(false, true);
		StopInteraction();
	}
	public override void ActionDown (Vector3 mousePosition, int index)
	{
		base.ActionDown(mousePosition, index);
		m_BrushTimer = 0;
		m_PrevPosition = mousePosition;
	}
	public override void ActionUp (Vector3 mousePosition)
	{
		base.ActionUp(mousePosition);
		StopInteraction();
	}
	public override void ActionStay (Vector3 mousePosition)
	{
		base.ActionStay(mousePosition);
		if(m_HasToothpaste && m_BrushTimer < 2 && m_CurrentMouth != null)
		{
			// Only moves of more than 0.01 units count, so holding still adds nothing; at 60 fps,
			// about 120 moving frames reach 2.
			if(Vector3.Distance(mousePosition, m_PrevPosition) > 0.01f)
			{
				m_BrushTimer += Time.deltaTime;
				m_PrevPosition = mousePosition;
			}
			m_CurrentMouth.GetParentObject().Run<CharacterEmotions>(a => a.PlayExpression(ExpressionType.Open, false, true, 0.5f));
			if(m_BrushTimer >= 2)
			{
				EnableToothPaste(false, false);
				ParticleManager.CreateEffect(ParticleType.MagicDust, new Vector3(0,0, -1), m_CurrentMouth.transform, 2);
				SoundManager.Instance.CreateAudio(CastleSounds.MagicDust, 0, false, transform);
				m_CurrentMouth.GetParentObject().Run<CharacterEmotions>(e => e.PlayExpressionDelayed(ExpressionType.Smile, 1));
				StopInteraction();
			}
		}
	}
	public override void ColliderEnters (PhysicsBody p)
	{
		// Records the mouth even without paste, but particles and sound start only when paste is
		// present.
		if(m_Pressed)
		{
			p.GetRoot().transform.StaticRun<MouthEater>(m => 
				{
					m_CurrentMouth = m;
					if(m_HasToothpaste)
					{
						SetSoundEnable(true);
						m_Particle.EnableEmission(true);
					}
				}
			);
		}
	}
	public override void ColliderExits (PhysicsBody p)
	{
		if(m_Pressed)
		{
			p.GetRoot().transform.StaticRun<MouthEater>(m => 
				{
					// Only leaving the mouth being brushed stops the interaction.
					if(m_CurrentMouth == m)
					{
						StopInteraction();
					}
				});
		}
	}
	public void EnableToothPaste(bool value, bool silent)
	{
		// A silent change scales almost instantly, in 0.001 s instead of 0.4 s.
		TweenAdaptive.Begin(m_PastaObject).LocalScale(value ? Vector3.one : Vector3.zero, silent ? 0.001f : 0.4f, true).Go();
		m_HasToothpaste = value;
	}
	public void StopInteraction()
	{
		m_Particle.EnableEmission(false);
		SetSoundEnable(false);
		m_CurrentMouth = null;
	}
	public bool HasPaste()
	{
		return m_HasToothpaste;
	}
	public override void ResetState ()
	{
		base.ResetState();
		EnableToothPaste(false, true);
		StopInteraction();
	}
	/// <summary>
	/// An empty record alone marks paste as present; ApplyState restores paste without reading its
	/// contents.
	/// </summary>
	public override StateMicroSaveData GetState ()
	{
		if(m_HasToothpaste)
		{
			return new StateMicroSaveData();
		}
		return null;
    }
	public override void ApplyState (StateMicroSaveData data)
	{
		EnableToothPaste(true, true);
    }

	#region Editor
	[Button("Apply paste")]
	public void EnablePaste()
	{
		EnableToothPaste(true, true);
	}
    #endregion
}
