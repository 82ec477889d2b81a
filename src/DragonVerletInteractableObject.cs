/*
 * Connects pointer input to a dragon driven by a Verlet controller. On press, the object moves to
 * the controller's current atom and the dragon's drag state is switched on. While held, the dragon
 * is told it is being dragged. On release, the drag state is switched off.
 */
using UnityEngine;

public class DragonVerletInteractableObject : InteractableObject
{
    [SerializeField]
    protected Dragon m_Dragon;
    [SerializeField]
    protected VerletController m_Controller;
    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        // The object jumps to the atom first, so the drag starts from where the body actually is.
        transform.position = m_Controller.GetAtom().transform.position;

        m_Dragon.SetDrag(true);
    }
    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);

        m_Dragon.SetDrag(false);
    }
    public override void ActionStay(Vector3 mousePosition)
    {
        base.ActionStay(mousePosition);

        m_Dragon.Dragging();
    }
}
