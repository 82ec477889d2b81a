/*
 * Lets a press drag a Verlet atom. On press, this object moves onto the atom, the atom is marked
 * stable, and the controller starts pulling the atom toward this object. Release stops the pull
 * and unmarks the atom.
 */
using UnityEngine;

public class VerletInteractableObject : InteractableObject
{
	[SerializeField]
	protected VerletController m_Controller;

	public override void ActionDown(Vector3 mousePosition, int index)
	{
		base.ActionDown(mousePosition, index);

        // Moving onto the atom first means the pull starts from zero distance.
        transform.position = m_Controller.GetAtom().transform.position;
        
        m_Controller.GetAtom().Stable = true;


        m_Controller.SetPositionTracking(true);
	}
	public override void ActionUp(Vector3 mousePosition)
	{
		base.ActionUp(mousePosition);

        m_Controller.SetPositionTracking(false);

        m_Controller.GetAtom().Stable = false;
    }
}
