/*
 * A trampoline snap holder: each snapped character gets one of three random jump types, and
 * pressing the empty trampoline only bounces the net.
 */
using UnityEngine;

public class Trampoline : SnapperHolderAnimation
{
    [SerializeField] protected Animation m_NetAnimation;

    protected override void Init()
    {
        base.Init();
    }

    public override void Snap(Snapper snapper)
    {
        base.Snap(snapper);
        // Integer Range excludes 3, so the jump type is 0, 1 or 2; this relies on base.Snap having
        // set m_SnappedCharacter.
        m_SnappedCharacter.GetComponent<CharacterAnimator>().SetTrampolineJumpType(Random.Range(0, 3));
    }
    public void PlayAnimation()
    {
        m_NetAnimation.Play();
    }
    public override void ActionDown(Vector3 mousePosition, int index)
    {
        // While something is snapped, presses return early and the base handler does not run.
        if (GetAnySnappedSnapper() != null)
            return;

        base.ActionDown(mousePosition, index);
        m_NetAnimation.Play();
    }
}
