/*
 * Handles a press in the character selection window. Dragging scrolls the window horizontally, and
 * a press on a menu character can be handed over to that character. ActionDown records the start
 * point, the time and the character under the pointer. Each stay scrolls the window and
 * accumulates movement. Release resets the flags and asks the behaviour model for the IdleGround
 * placement model.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectorDraggingPlacementModel : StandardDynamicPlacementModel
{
	protected CharacterBase m_CharacterUnderMouse;
	protected bool m_CanSwitch = true;
	protected bool m_CanDrag = true;
	protected float m_Time;
	protected Vector2 m_Displace = Vector2.zero;
	protected Vector3 m_StartDragPosition;
	protected int m_Index;

	public override void InputActionDown (Vector2 worldPos, int index)
	{
		m_Index = index;

		Vector3 localPosition = this.GetTransform().localPosition;
		m_StartDragPosition = worldPos;
		m_CharacterUnderMouse = GetCharacterUnderMouse(worldPos);
		m_Time = Time.time;
		m_Displace = Vector2.zero;
	}

	public override void InputActionStay (Vector2 worldPos)
	{
		ProcessMovement (worldPos);
	}

	public override void InputActionUp(Vector2 worldPos)
	{
		m_CanDrag = true;
		m_CanSwitch = true;

		m_CharacterUnderMouse = null;

		this.Run<BehaviourModelBase>(delegate(BehaviourModelBase c)
		{
			c.CreatePlacementModel("IdleGround", string.Empty);
		});
	}

	protected virtual void ProcessMovement(Vector3 mousePosition)
	{
		if (!m_CanDrag)
			return;
			
		// The start point is replaced by the latest pointer, so difference is the movement since
		// the last step. The window moves opposite to it in x.
		Vector3 difference = mousePosition - m_StartDragPosition;
		m_StartDragPosition = mousePosition;
		CharacterSelection.Instance.WindowDisplace(CharacterSelection.Instance.GetWindowPosition() - difference.x, true);

		// x sums absolute horizontal travel, while y sums signed vertical travel, so moves back
		// down reduce it.
		m_Displace += new Vector2 (Mathf.Abs (difference.x), difference.y);

		if (m_CanSwitch)
		{
			if (m_CharacterUnderMouse != null)
			{
				bool canSwitch = false;

				// A hand-over happens after a hold longer than 0.5 s with under 0.5 horizontal
				// travel, or after net vertical travel above 0.5. For example, 0.6 s with 0.2
				// travel switches.
				if (m_Displace.x < 0.5f && Time.time - m_Time > 0.5f)
				{
					canSwitch = true;
				}

				if (m_Displace.y > 0.5f)
				{
					canSwitch = true;

				}

				if (canSwitch)
				{
					// Both flags stay false until release, so scrolling stops after the hand-over.
					InputProcess.Instance.ForceObjectDown(m_CharacterUnderMouse.gameObject, mousePosition, m_Index, true);
					m_CanDrag = false;
					m_CanSwitch = false;
				}
			}
		}
	}

	protected CharacterBase GetCharacterUnderMouse(Vector2 position)
	{
		if (CharacterSelection.Instance.IsOpened())
		{
			List<CharacterBase> characters = CharacterSelection.Instance.GetCharacters();

			foreach (var characterBase in characters)
			{
				// Selection bodies are enabled only around the Click ray. The first hit whose root
				// is a CharacterBase in the GUI is returned; otherwise the result is null, as it
				// also is when the window is closed.
				characterBase.RunChilds<PhysicsSelectionBody>(delegate(PhysicsSelectionBody b) {
					b.SetOwnEnable(true);
				});
			}

			List<PhysicsBody> collisions = PhysicsBroadphase.Instance.Ray(position, PhysicsBodyType.Click);

			foreach (var characterBase in characters)
			{
				characterBase.RunChilds<PhysicsSelectionBody>(delegate(PhysicsSelectionBody b) {
					b.SetOwnEnable(false);
				});
			}

			foreach (var collision in collisions)
			{
				CharacterBase candidate = collision.GetRoot().GetComponent<CharacterBase>();

				if (candidate != null)
				{
					if (candidate.IsInGui())
					{
						return candidate;
					}
				}
			}
		}

		return null;
	}
}
