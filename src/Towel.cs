/*
 * Shows the folded transform while idle and the opened one while pressed, and dries WetEffect
 * targets through its base.
 */
using UnityEngine;

public class Towel : LoopSoundWhileDraggingWithInteractionTargets<WetEffect>
{
	[SerializeField]
	protected Transform m_OpenedTransform;
	[SerializeField]
	protected Transform m_ClosedTransform;
	protected override void Init ()
	{
		base.Init();
		SetVisualPacked(true);
	}
	public override void ActionDown (Vector3 mousePosition, int index = 0)
	{
		base.ActionDown(mousePosition, index);
		SetVisualPacked(false);
	}
	public override void ActionUp (Vector3 mousePosition)
	{
		base.ActionUp(mousePosition);
		SetVisualPacked(true);
	}

	public void SetVisualPacked(bool folded)
	{
		SetTransformActive(folded, m_ClosedTransform);
		SetTransformActive(!folded, m_OpenedTransform);
	}

	/// <summary>
	/// Bodies are enabled after activation and disabled before deactivation, so they always change
	/// while active.
	/// </summary>
	protected void SetTransformActive(bool a, Transform t)
	{
		if(a)
		{
			t.gameObject.SetActive(true);
			t.StaticRunChilds<PhysicsBody>(b => b.EnableBy(true, GetHashCode().ToString()));
		}
		else
		{
			t.StaticRunChilds<PhysicsBody>(b => b.EnableBy(false, GetHashCode().ToString()));
			t.gameObject.SetActive(false);
		}
    }
	protected override void InteractionUpdate (WetEffect t, InteractionTimeEntity e, float val)
	{
		// Continuous wet effects skip the base time update; an effect already off gets its entry's
		// time set to float.MinValue.
		if(!t.IsContinuesOn())
		{
			base.InteractionUpdate(t, e, val);
		}
		if(!t.IsOn())
		{
			e.m_Time = float.MinValue;
		}
	}
	/// <summary>
	/// Always reports finished, first cleaning the effect if it is still on.
	/// </summary>
	protected override bool InteractionMustBeFinished(WetEffect t, InteractionTimeEntity e)
	{
		if(t.IsOn())
		{
			t.Cleaned();
		}
		return true;
	}
}
