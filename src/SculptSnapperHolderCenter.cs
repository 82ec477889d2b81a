/*
 * Turns a full set of snapped sculpt pieces into a new object. Each SculptSnapperHolder calls
 * Refresh, and once every holder has a snapper, StartProgress destroys the pieces, spawns the
 * object under m_CreateTransform with physics blocked and starts two coroutines. ProgressMethod
 * runs a timed sequence with particles, earthquake sound and a smile, then releases the object.
 * ShakeMethod jitters m_CreateTransform for as long as m_ProgressDo is set. m_ProgressDo also
 * serves as the in-progress flag, and FinishProgress completes the sequence at once when the
 * object is re-enabled or saved mid-way.
 */
using System.Collections;
using UnityEngine;

public class SculptSnapperHolderCenter : ObjectInstanceCreator
{
    [SerializeField]
    protected SculptSnapperHolder[] m_Holders;

    [SerializeField]
    protected Transform m_CreateTransform;

    [SerializeField]
    protected Transform m_Particles;

    protected DynamicObject m_ProgressDo;
    protected AudioElement m_ShakeAudio;

    protected override void Init()
    {
        base.Init();

        SetParticles(false);

        m_ShakeAudio = SoundManager.Instance.CreateAudioLoop(MountainSounds.Floor2.EarthQuake, transform);
    }
    public override void ResetState()
    {
        base.ResetState();

        // A reset also switches off the particles and silences the shake loop.
        SetParticles(false);
        m_ShakeAudio.Pause(true);
    }

    protected void SetParticles(bool p)
    {
        m_Particles.StaticRunChilds((ParticleSystem s) => { s.EnableEmission(p); });
    }

    public void Refresh()
    {
        if (IsFullySnapped())
        {
            StartProgress();
        }
    }
    protected void StartProgress()
    {
        foreach (SculptSnapperHolder holder in m_Holders)
        {
            // Holder physics is blocked under its own "Internal_" key, separate from the spawned
            // object's key, and unblocked with that same key at the end.
            holder.RunChilds<PhysicsBody>((b) => { b.EnableBy(false, "Internal_" + GetHashCode()); });

            GameObjectHelper.Destroy(holder.GetAnySnappedSnapper().gameObject);
        }

        GameObject go = CreateObject();
        // The object is parented and reset to identity so it sits exactly at the shaking
        // transform.
        go.transform.parent = m_CreateTransform;
        GameObjectHelper.Identity(go.transform);

        m_ProgressDo = go.GetComponent<DynamicObject>();

        m_ProgressDo.Run<CharacterAnimator>((a) =>
        {
            a.SetMainAnimation("StaticIdle");
            a.RandUpdate();
        });

        m_ProgressDo.RunChilds<PhysicsBody>((b) => { b.EnableBy(false, GetHashCode().ToString()); });

        StartCoroutine(ProgressMethod());
        StartCoroutine(ShakeMethod());

        m_ShakeAudio.Pause(false);
    }
    protected IEnumerator ProgressMethod()
    {
        // Timeline: particles run from 0 to 4 s, the smile comes at 1.5 s, and the release at 4.5
        // s.
        SetParticles(true);
        yield return new WaitForSeconds(1.5f);

        m_ProgressDo.Run<CharacterEmotions>((e) => { e.PlayExpression(ExpressionType.Smile); });

        yield return new WaitForSeconds(2.5f);

        SetParticles(false);
        m_ShakeAudio.Pause(true);
        yield return new WaitForSeconds(0.5f);

        m_ProgressDo.Run<BehaviourModelBase>((b) => { b.CreatePlacementModel(); });
        m_ProgressDo.RunChilds<PhysicsBody>((b) => { b.EnableBy(true, GetHashCode().ToString()); });

        foreach (SculptSnapperHolder holder in m_Holders)
            holder.RunChilds<PhysicsBody>((b) => { b.EnableBy(true, "Internal_" + GetHashCode()); });

        m_ProgressDo.RunChildsObjectScope<AchievementMarker>((m) => { m.StartAchievement(AchievementType.SimpleAchievement, 1.0f); });

        // Clearing the reference ends ShakeMethod at its next check, and the position is reset
        // afterwards so no jitter offset is left.
        m_ProgressDo = null;
        m_CreateTransform.localPosition = Vector3.zero;
    }
    protected IEnumerator ShakeMethod()
    {
        while (m_ProgressDo != null)
        {
            // Each axis is offset by up to 0.02 units, re-rolled every 0.03 s.
            m_CreateTransform.localPosition = 0.02f * new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), 0.0f);
            yield return new WaitForSeconds(0.03f);
        }
    }
    /// <summary>
    /// A shortcut to ProgressMethod's ending: it unblocks the same physics keys, finalizes the
    /// placement model at once and stops both coroutines.
    /// </summary>
    protected void FinishProgress()
    {
        m_ShakeAudio.Pause(true);

        foreach (SculptSnapperHolder holder in m_Holders)
            holder.RunChilds<PhysicsBody>((b) => { b.EnableBy(true, "Internal_" + GetHashCode()); });

        m_ProgressDo.RunChilds<PhysicsBody>((b) => { b.EnableBy(true, GetHashCode().ToString()); });
        m_ProgressDo.Run<BehaviourModelBase>((b) => { b.CreatePlacementModel().InstantFinalization(); });

        m_ProgressDo = null;
        m_CreateTransform.localPosition = Vector3.zero;

        StopAllCoroutines();
    }

    protected void OnEnable()
    {
        // Unity stops coroutines on disable, so a sequence interrupted that way is completed on
        // re-enable.
        if (m_ProgressDo != null)
        {
            FinishProgress();
        }
    }

    public override void PreSave()
    {
        base.PreSave();

        // A running sequence is completed first, so no half-finished sequence is present when
        // saving.
        if (m_ProgressDo != null)
        {
            FinishProgress();
        }
    }

    public bool IsFullySnapped()
    {
        // An empty holder array counts as fully snapped.
        foreach (SculptSnapperHolder holder in m_Holders)
        {
            if (holder.GetAnySnappedSnapper() == null)
            {
                return false;
            }
        }

        return true;
    }
}
