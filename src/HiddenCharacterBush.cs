/*
 * A clickable bush with two states. Turning it on enables one group of physics bodies and disables
 * the other, and turning it off does the reverse. The state is also passed to the hidden
 * character's snap holder as stand or crouch.
 */
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;

public class HiddenCharacterBush : ClickAnd2StateAnimation
{
    [SerializeField]
    protected PhysicsBody[] m_OnBodies;
    [SerializeField]
    protected PhysicsBody[] m_OffBodies;

    [SerializeField]
    protected HiddenBushSnapperHolderAnimation m_CharacterSnapper;

    protected override void SetOn(bool on, bool silent)
    {
        base.SetOn(on, silent);

        foreach (var body in m_OnBodies)
        {
            // Both groups use this instance's hash as the key, so the bush's own enable and
            // disable calls pair up.
            body.EnableBy(on, GetHashCode().ToString());
        }

        foreach (var body in m_OffBodies)
        {
            body.EnableBy(!on, GetHashCode().ToString());
        }


        m_CharacterSnapper.SetStand(on, silent);
    }
}
