/*
 * While the comb is dragged, it finds hair bodies overlapping its circle and makes one character
 * per call play a pleasure expression. Each hair body it has triggered is remembered until release
 * or reset, so no body fires twice in one stroke.
 */
using System.Collections.Generic;
using UnityEngine;

public class Comb : LoopSoundWhileDragging
{
		[SerializeField]
		protected PhysicsSingleCircle m_Circle;

		protected List<PhysicsBody> m_CombTriggered = new List<PhysicsBody>();

		public override void ActionStay (Vector3 mousePosition)
		{
				base.ActionStay (mousePosition);

				List<PhysicsBody> allHairs = PhysicsBroadphase.Instance.GetCollisionsList (m_Circle, PhysicsBodyType.Hairs);

				// The hair with the lowest z value is checked first.
				allHairs.Sort ((PhysicsBody e1, PhysicsBody e2) => {
						return e1.transform.position.z.CompareTo (e2.transform.position.z);
				});

				foreach(PhysicsBody b in allHairs)
				{
						CharacterEmotions e= b.GetRoot ().GetComponent<CharacterEmotions> ();

						if (e != null && !m_CombTriggered.Contains (b)) {
								e.PlayExpression (ExpressionType.Pleasure);
								m_CombTriggered.Add (b);
								// Breaking after the first new body means at most one expression
								// starts per ActionStay call.
								break;
						}
				}
		}


		public override void ActionUp (Vector3 mousePosition)
		{
				base.ActionUp (mousePosition);

				// Clearing on release lets the same hairs trigger again on the next stroke.
				m_CombTriggered.Clear ();
		}

		public override void ResetState ()
		{
				base.ResetState ();
				m_CombTriggered.Clear ();
		}
}
