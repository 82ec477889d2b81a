/*
 * Drives a jumping fish. At init, and again on every restart, one of several fish models is chosen
 * at random, and its physics body stays disabled until a jump starts. StartParticle and
 * EndParticle play a jump sound and particles, then switch the bodies on and off, so the fish
 * collides only mid-jump. RestartFish stops the animator, picks a new fish and fires the Start
 * trigger after a random wait of 3 to 6 seconds. Every enable call uses this object's hash code as
 * its key.
 */
using System.Collections;
using UnityEngine;

public class FishJumping : InteractableObject
{
    [SerializeField]
    protected SoundType[] m_JumpingSounds;
    [SerializeField]
    protected PhysicsBody m_PhysicsBody;
    [SerializeField]
    protected Transform[] m_FishTransforms;

    private ParticleSystem m_StartParticle;
    private ParticleSystem m_EndParticle; 
    private Animator m_Animator;

    protected override void Init()
    {
        base.Init();
        transform.Find("FishAlive");

        m_StartParticle = transform.Find("JumpStartParticle").GetComponent<ParticleSystem>();
        m_EndParticle = transform.Find("JumpEndParticle").GetComponent<ParticleSystem>();
        m_Animator = GetComponent<Animator>();
        SwapFish();
        // The newly chosen fish starts out non-colliding until a jump begins.
        m_PhysicsBody.EnableBy(false, GetHashCode().ToString());
    }

    public void StartParticle()
    {
        PlayJumpSound();
        m_StartParticle.Play();
        DoRoutine(true);
        m_PhysicsBody.EnableBy(true, GetHashCode().ToString()); 
    }

    public void EndParticle()
    {
        PlayJumpSound();
        m_EndParticle.Play();
        DoRoutine(false);
        m_PhysicsBody.EnableBy(false, GetHashCode().ToString());   
    }

    public void RestartFish()
    {
        DoRoutine(false);
        GetComponent<Animator>().SetTrigger("Stop");
        // Cancels any pending FishJump, so that only one Start trigger is waiting at a time.
        StopAllCoroutines();
        SwapFish();
        StartCoroutine(FishJump());
    }

    private void SwapFish()
    {
        // Integer Range excludes its upper bound, so with three fish idx is 0, 1 or 2.
        int idx = UnityEngine.Random.Range(0, m_FishTransforms.Length);
        for (int i = 0; i < m_FishTransforms.Length; i++)
        {
            m_FishTransforms[i].gameObject.SetActive(idx == i);
            PhysicsBody b = m_FishTransforms[i].GetComponent<PhysicsBody>();
            b.EnableBy(false, GetHashCode().ToString());
            if (idx == i)
            {
                // The active fish's body replaces the serialized m_PhysicsBody, so later enable
                // and refresh calls act on it.
                m_PhysicsBody = b;
            }
        }
    }

    /// <summary>
    /// Refreshes whichever body is current on each frame, until coroutines are stopped.
    /// </summary>
    protected IEnumerator PhysicsRefreshMethod()
    {
        while (true)
        {
            m_PhysicsBody.Refresh();
            yield return null;
        }
    }

    public void PlayJumpSound()
    {
        int id = UnityEngine.Random.Range(0, m_JumpingSounds.Length);
        SoundManager.Instance.CreateAudio(m_JumpingSounds[id].m_SoundEnum, 0, false, transform, true);
    }

    IEnumerator FishJump()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 6f));
        m_Animator.SetTrigger("Start");
    }

    /// <summary>
    /// Applies the flag to each PhysicsBody that StaticRun reaches from this transform, keyed by
    /// this object's hash code.
    /// </summary>
    protected void DoRoutine(bool e)
    {
        AdvancedMonoBehaviour.StaticRun<PhysicsBody>(transform, delegate (PhysicsBody b)
        {
            b.EnableBy(e, GetHashCode().ToString());
        });  
    }

    public override void ResetState()
    {
        base.ResetState();
        m_PhysicsBody.EnableBy(false, GetHashCode().ToString());
    }
}
