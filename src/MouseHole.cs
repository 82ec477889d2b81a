/*
 * Runs a mouse that peeks out of a hole. MousePeekOut records the state, plays the animator and
 * enables the eater's physics bodies only while the mouse is out. While not static, a coroutine
 * shows the mouse at random intervals. SetStatic(true) stops that coroutine and leaves the mouse
 * out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MouseHole : InteractableObject
{
    [SerializeField]
    protected PhysicsBody m_EaterTransform;

    [SerializeField]
    protected OptiTwoStateAnimationController m_Animator;

    [SerializeField]
    protected SoundType[] m_Sounds;

    protected bool m_Static;
    protected bool m_PeakedOut;

    protected void OnEnable()
    {
        SetStatic(false);
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        // A click on a mouse that is already out also plays a vocal sound.
        if (m_PeakedOut)
        {
            VocalSounds(true);
        }

        MousePeekOut(true, false);
    }

    public void MousePeekOut(bool show, bool silent)
    {
        // The peek sound plays only when the state actually changes.
        if (!silent && m_PeakedOut != show)
        {
            SoundManager.Instance.CreateAudio(CastleSounds.Floor2.MousePeekOut, 0f, false, this.transform, true, new Volume(0.3f));
        }
        
        m_PeakedOut = show;
        m_Animator.Play(show, silent);

        m_EaterTransform.transform.StaticRunChilds((PhysicsBody b) => b.EnableBy(show, GetHashCode().ToString()), false);
    }

    protected void EnableAutoMouseShowOut(bool on)
    {
        if (on)
        {
            // Stopping first keeps at most one loop running.
            StopAllCoroutines();
            StartCoroutine(MouseOutMethod());
        }
        else
        {
            StopAllCoroutines();
        }
    }

    protected IEnumerator MouseOutMethod()
    {
        while (true)
        {
            // Waits 5 to 13 s, then keeps the mouse out for 4 s before hiding it again.
            yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 13f));

            MousePeekOut(true, false);

            yield return new WaitForSeconds(4);

            MousePeekOut(false, false);
        }
    }

    public override void ResetState()
    {
        base.ResetState();

        SetStatic(false);
    }

    protected void VocalSounds(bool useAnim = false)
    {
        int eat = UnityEngine.Random.Range(1, m_Sounds.Length);
        SoundManager.Instance.CreateAudio(m_Sounds[eat], parent: this.transform);
    }

    public void SetStatic(bool s)
    {
        EnableAutoMouseShowOut(!s);

        MousePeekOut(s, true);
    }
}
