/*
 * Dragging placement for characters that move between the game world and the character selection
 * GUI. Construct shrinks a GUI character to its GUI scale and sets a neutral, silent emotion.
 * MoveToGui and MoveToGame tween the scale, toggle child physics under the "selector" key and
 * unregister or register the character. Releasing a GUI character switches it to the Selector
 * placement and refreshes the GUI layout; InstantFinalization first returns a GUI character to the
 * game.
 */
using UnityEngine;

public class InputCharacterDraggingPlacementModel : StandardDraggingPlacementModel
{
	public override void Construct()
	{
		base.Construct();
		if (GetTransform().GetComponent<CharacterBase>().IsInGui())
		{
			MoveToGui();
		}
		this.Run((CharacterEmotions e) =>
		{
			e.SetDefaultEmotion(ExpressionType.Neutral_NoSound);
		});
	}

	public void MoveToGui()
	{
		TweenAdaptive.Begin(GetTransform()).LocalScale(CharacterSelectorPlacementModel.GetScaleInGui(GetTransform()), 0.3f, useUnscaledTime: true).FinishMethod(AllTweensFinished)
			.Go();
		m_Parent.RunChilds((PhysicsBody b) =>
		{
			// Physics bodies are switched off under the "selector" key, and MoveToGame switches
			// them back on under the same key.
			b.EnableBy(val: false, "selector");
		});
		RegisterManager.Instance.GetComponent<InGameCharactersRegistrator>().Unregister(GetTransform().GetComponent<CharacterBase>());
	}

	public void MoveToGame()
	{
		TweenAdaptive.Begin(GetTransform()).LocalScale(Vector3.one, 0.3f, useUnscaledTime: true).FinishMethod(AllTweensFinished)
			.Go();
		m_Parent.RunChilds((PhysicsBody b) =>
		{
			b.EnableBy(val: true, "selector");
		});
		RegisterManager.Instance.GetComponent<InGameCharactersRegistrator>().Register(GetTransform().GetComponent<CharacterBase>());
	}

	protected void GuiCharacterFinalization()
	{
		if (GetTransform().GetComponent<CharacterBase>().IsInGui())
		{
			this.Run((BehaviourModelBase c) =>
			{
				c.CreatePlacementModel("Selector");
			});
			CharacterSelection.Instance.RefreshGuiCharacterPositions(false);
		}
	}

	protected override void MoveCamera(Vector3 worldPos)
	{
		if (GetTransform().GetComponent<CharacterBase>().IsInGui())
		{
			Vector3 vector = CameraControll.Instance.GetCamera().WorldToViewportPoint(worldPos);
			// Edge scrolling works within 15% of either viewport edge, shifting the selection
			// window at up to 4 per second. Example: x 0.925 gives (0.925 - 0.85) / 0.15 = 0.5, so
			// 2 per second.
			if (vector.x > 0.85f)
			{
				float num = (vector.x - 0.85f) / 0.14999998f;
				CharacterSelection.Instance.WindowDisplace(CharacterSelection.Instance.GetWindowPosition() + num * 4f * Time.deltaTime, true);
			}
			else if (vector.x < 0.15f)
			{
				float num2 = (0.15f - vector.x) / 0.15f;
				CharacterSelection.Instance.WindowDisplace(CharacterSelection.Instance.GetWindowPosition() - num2 * 4f * Time.deltaTime, true);
			}
		}
		else
		{
			// Characters outside the GUI use the base camera movement.
			base.MoveCamera(worldPos);
		}
	}

	public override void Displace(Vector2 displace)
	{
		base.Displace(displace);
		this.Run((CharacterDragger c) =>
		{
			c.Displace(displace);
		});
	}

	public override void InstantFinalization()
	{
		if (GetTransform().GetComponent<CharacterBase>().IsInGui())
		{
			MoveToGame();
		}
		base.InstantFinalization();
	}

	public override void InputActionUp(Vector2 worldPos)
	{
		base.InputActionUp(worldPos);
		GuiCharacterFinalization();
	}

	public override void RefreshActionAnimation()
	{
		this.Run(delegate(BehaviourDecisionBase d)
		{
			// The decision base must hold a CentralBehaviourDecisionTypeBase; its drag animation
			// becomes the main animation.
			string animation = d.Get<CentralBehaviourDecisionTypeBase>().GetAnimationForDrag();
			this.Run(delegate(CharacterAnimator c)
			{
				c.SetMainAnimation(animation);
			});
		});
	}

	public override void InputActionDown(Vector2 worldPos, int index)
	{
		base.InputActionDown(worldPos, index);
		// The animation is refreshed only after the base has handled the press.
		RefreshActionAnimation();
	}
}
