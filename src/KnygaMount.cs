/*
 * Book mount that opens when a character mounts and can change that character's magic size.
 * Characters other than CharacterDwarf or Character get a mad expression instead. For an accepted
 * body trigger, the character talks, then the base sound and particles play and the size effect is
 * added, but only if the resulting size stays between -1 and 1. Unmounting closes the book,
 * cancels a pending effect and sets a neutral face.
 */
using System.Collections;
using UnityEngine;

public class KnygaMount : Mount
{
	[SerializeField]
	protected ParticleSystem m_GlowClosedP;
	[SerializeField]
	protected ParticleSystem m_GlowOpenP;
	[SerializeField]
	protected ParticleSystem m_DustP;
	
	[SerializeField]
	protected int m_EffectDirection;

	[SerializeField]
	protected GameObject[] m_OpenObjects;

	protected bool m_Running;

	protected bool AcceptableCharacterType(CharacterTrigger c)
	{
		CharacterBase cb = c.GetParentCharacter ();
		return (cb is CharacterDwarf || cb is Character);
	}

	/// <summary>
	/// Left empty so nothing plays at mount time; MountCoroutine calls the base versions after the
	/// talk.
	/// </summary>
	protected override void PlayParticles (CharacterTrigger trigger)
	{
	}

	protected override void PlaySound (CharacterTrigger trigger)
	{
	}

	public override void OnMounted (CharacterTrigger trigger)
	{
		base.OnMounted(trigger);

		// base.OnMounted has already run by this point, even for a rejected character.
		if (!AcceptableCharacterType (trigger)) {
			trigger.GetParentCharacter ().Run<CharacterEmotions> ((CharacterEmotions e) => {
				e.PlayExpression (ExpressionType.Mad);
			});
			return;
		}

		if (trigger is CharacterTriggerBody) {
			// Example: a current effect of 1 plus a direction of 1 gives 2, which is out of range,
			// so nothing happens. A current effect of 0 plus -1 gives -1, and the coroutine
			// starts.
			int size =  trigger.GetParentCharacter ().GetComponent<BehaviourDecisionBase> ().Get<MagicSizeDecisionType> ().GetSizeEffect () + m_EffectDirection;
			if(size >-2 && size <2)
				StartCoroutine (MountCoroutine (trigger.GetParentCharacter()));
		}
	}

	public override void OnMountedSilent (CharacterTrigger trigger)
	{
		base.OnMountedSilent (trigger);
		// Silent mounting only opens the visual, with no talk, sound or size change.
		ToggleVisual (true);
	}

	public override void OnUnMounted (CharacterTrigger ct)
	{
		base.OnUnMounted (ct);
		ToggleVisual (false);
		// Stopping here cancels a talk still in progress, so the size effect is never added.
		StopAllCoroutines ();

		ct.GetParentCharacter ().Run<CharacterEmotions> ((CharacterEmotions e) => {
				e.PlayExpression (ExpressionType.Neutral_NoSound);
		});
	}

	protected IEnumerator MountCoroutine(CharacterBase character)
	{
		
		float time = 0f;
		character.Run<CharacterEmotions> ((CharacterEmotions e) => {
			// time holds the duration returned by PlayExpression; if the callback never runs, it
			// stays 0.
			time = e.PlayExpression (ExpressionType.Talk,false,false,1f); 
		});
		
		yield return new WaitForSeconds(time);
		
		character.Run<CharacterEmotions> ((CharacterEmotions e) => {
			e.PlayExpression (ExpressionType.Neutral_NoSound);
		});

		// Base sound and particles play here, after the talk, because this class's overrides are
		// empty.
		base.PlaySound(null);
		base.PlayParticles(null); 

		character.Run<BehaviourDecisionBase>( (d)=> {
			d.Get<MagicSizeDecisionType>().AddSizeEffect (m_EffectDirection);
		});
	}

	protected void ToggleVisual(bool open)
	{
		// Children are looked up by name, so renaming "Knyga_Closed" or "Knyga_Open" makes this
		// fail.
		transform.Find ("Knyga_Closed").gameObject.SetActive (!open);
		transform.Find ("Knyga_Open").gameObject.SetActive (open);

		// The closed book shows the closed glow and plays dust; the open book shows the open glow
		// and stops the dust.
		if (!open) {
			m_GlowClosedP.gameObject.SetActive (true);
			m_GlowOpenP.gameObject.SetActive (false);
			m_DustP.Play ();
		} else 
		{
			m_GlowClosedP.gameObject.SetActive (false);
			m_GlowOpenP.gameObject.SetActive (true);
			m_DustP.Stop ();
		}

		foreach (GameObject obj in m_OpenObjects) {
			obj.SetActive (open);
		}
	}

	protected override void Init ()
	{
		base.Init ();
		ToggleVisual (false);
	}

	public override void ResetState ()
	{
		base.ResetState ();
		ToggleVisual (false);
	}
}
