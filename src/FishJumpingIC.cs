/*
 * Pressing it runs the base press handling, then restarts the linked fish's jump cycle.
 */
using UnityEngine;

public class FishJumpingIC : ObjectInstanceCreator
{
    [SerializeField]
    protected FishJumping m_FishJumping;
    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        m_FishJumping.RestartFish();
    }
}
