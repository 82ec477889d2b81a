/*
 * A dragon character whose verlet body is driven by animation normally and by the drag controller
 * while its head is dragged. SetDrag switches controller tracking, vibration, the flame sound, the
 * fire particles, the expression and the eat, drink and emote decisions, and forwards the start or
 * stop to the current ground-idle placement model. Update rescales the verlet lines against the
 * scale captured at Init. StartObject reloads the verlet state and leaves the dragon undragged; it
 * runs from both Init and PostLoad.
 */
using System;
using UnityEngine;

public class Dragon : CharacterBase
{
	[SerializeField]
	protected VerletController m_AnimationController;

	[SerializeField]
	protected VerletController m_DragController;

	[SerializeField]
	protected LineOnVerlet[] m_Lines;

	[SerializeField]
	protected DragonEars m_Ears;

	[SerializeField]
	protected Animation m_Hairs;

	[SerializeField]
	protected Animation m_AltAnimation;

	[SerializeField]
	protected DragonRotator m_AltRotator;

	[SerializeField]
	protected PhysicsBody m_DragBody;

	[SerializeField]
	protected ParticleSystem[] m_Fire;

	protected bool m_Drag;

	protected Vector3 m_Scale;

	private AudioElement m_FlameAudio;

	private VibrateEntity m_VibrateEntity;

	protected override void Init()
	{
		base.Init();
		// This is the reference scale for the ratio computed in Update.
		m_Scale = base.transform.lossyScale;
		m_FlameAudio = SoundManager.Instance.CreateAudioLoop(MountainSounds.Floor2.DragonFire, base.transform, mixerMusic: true, new AudioPitch(1.6f), new Volume(0.7f));
		StartObject();
	}

	public void SetDrag(bool d)
	{
		m_Drag = d;
		RefreshControllers();
		if (d)
		{
			// Vibration exists only while the dragon is dragged; the component is destroyed when
			// the drag stops.
			m_VibrateEntity = base.gameObject.AddComponent<VibrateEntity>();
		}
		else if (m_VibrateEntity != null)
		{
			UnityEngine.Object.Destroy(m_VibrateEntity);
		}
		// The flame sound plays while the dragon is dragged and is paused otherwise.
		m_FlameAudio?.Pause(!d);
		ParticleSystem[] fire = m_Fire;
		foreach (ParticleSystem t in fire)
		{
			t.EnableEmission(d);
		}
		// The three decisions are always switched off first and switched back on only in the drag
		// branch, so they end up on during a drag and off after it.
		Run(delegate(BehaviourDecisionBase b)
		{
			b.Get<DrinkDecisionType>().SetOn(false);
			b.Get<EatDecisionType>().SetOn(false);
			b.Get<EmoteDecisionType>().SetOn(false);
		});
		if (d)
		{
			Run(delegate(CharacterEmotions e)
			{
				e.PlayExpression(ExpressionType.Warcry, loadTemporary: true);
			});
			Run(delegate(BehaviourDecisionBase b)
			{
				b.Get<DrinkDecisionType>().SetOn(d);
				b.Get<EatDecisionType>().SetOn(d);
				b.Get<EmoteDecisionType>().SetOn(d);
			});
			Run(delegate(BehaviourModelBase b)
			{
				// Only a current ground-idle standing model is told about the drag; other
				// placement models ignore it.
				PlacementModelBase curModel = b.GetCurModel();
				if (curModel is DragonGroundIdleStandingPlacementModel)
				{
					((DragonGroundIdleStandingPlacementModel)curModel).StartDragging();
				}
			});
		}
		else
		{
			Run(delegate(CharacterEmotions e)
			{
				e.PlayExpression(ExpressionType.Default, loadTemporary: true);
			});
			Run(delegate(BehaviourModelBase b)
			{
				PlacementModelBase curModel2 = b.GetCurModel();
				if (curModel2 is DragonGroundIdleStandingPlacementModel)
				{
					((DragonGroundIdleStandingPlacementModel)curModel2).StopDragging();
				}
			});
		}
	}

	public void Dragging()
	{
		Run(delegate(BehaviourModelBase b)
		{
			PlacementModelBase curModel = b.GetCurModel();
			if (curModel is DragonGroundIdleStandingPlacementModel)
			{
				((DragonGroundIdleStandingPlacementModel)curModel).Dragging();
			}
		});
	}

	protected void RefreshControllers()
	{
		// Exactly one controller tracks position: the drag controller while the dragon is dragged,
		// the animation controller otherwise.
		if (m_Drag)
		{
			m_DragController.SetPositionTracking(true);
			m_AnimationController.SetPositionTracking(false);
			return;
		}
		m_DragController.SetPositionTracking(false);
		m_AnimationController.SetPositionTracking(true);
	}

	protected void Update()
	{
		// Only the x axis is used; for example, a captured x scale of 2 and a current one of 1
		// give the lines a scale of 0.5.
		float scale = base.transform.lossyScale.x / m_Scale.x;
		LineOnVerlet[] lines = m_Lines;
		foreach (LineOnVerlet lineOnVerlet in lines)
		{
			lineOnVerlet.SetScale(scale);
		}
	}

	protected void StartObject()
	{
		RunChilds(delegate(VerletSystem s)
		{
			// Copies shown in the GUI load the game default state, and others load the plain
			// default state.
			if (m_InGui)
			{
				s.LoadDefaultGameState();
			}
			else
			{
				s.LoadDefaultState();
			}
		});
		SetDrag(d: false);
		RefreshControllers();
	}

	public override void PostLoad()
	{
		base.PostLoad();
		StartObject();
		// After loading, the animation controller runs at process speed 3, the same value SpeedUp
		// sets.
		m_AnimationController.SetProcessSpeed(3);
	}

	public void HeadAnimationEnable(bool e)
	{
		m_Ears.Enable(e);
		m_Hairs.enabled = e;
	}

	public void AlternateBodyAnimationEnable(bool e)
	{
		m_AltAnimation.enabled = e;
		m_AltRotator.Enable(e);
	}

	public void HeadDragingEnable(bool e)
	{
		// Turning head dragging off also ends any drag in progress.
		if (!e)
		{
			SetDrag(d: false);
		}
		m_DragBody.EnableBy(e, GetHashCode().ToString());
	}

	public void SpeedUp()
	{
		m_AnimationController.SetProcessSpeed(3);
	}
}
