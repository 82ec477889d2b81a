/*
 * Runs a pouring effect when something snaps into this holder: after short delays it plays the
 * fill animation, turns on the liquid particles and a looping water sound, and fills a
 * LiquidContainer on the first snapped object. If there is no such container it just waits
 * instead. A click starts a shorter spill. Both coroutines share m_Coroutine, and every path that
 * stops one also stops the sound and particles and clears the field, so only one effect runs at a
 * time.
 */
using UnityEngine;
using System.Collections;

public class LiquidFillSnapperHolder : SnapperHolder {
    [SerializeField] protected Color m_FillLiquidColor;
    [SerializeField] protected Animation m_FillAnimation;
    [SerializeField] protected ParticleSystem m_LiquidParticles;
    protected AudioElement m_Audio;
    protected Coroutine m_Coroutine;
    protected override void SnapSilent(Snapper snapper) {
        // A repeated snap stops the pour already running, along with its sound and particles,
        // before a new pour starts. This keeps the sound and particles from being left on.
        if(m_Coroutine != null) {
            StopCoroutine(m_Coroutine);
            m_Audio?.Stop();
            m_LiquidParticles.EnableEmission(false);
            m_Coroutine = null;
        }
        m_Coroutine = StartCoroutine(PouringCoroutineMethod());
    }
    public override void Release(Snapper snapper) {
        base.Release(snapper);
        // With no pour or spill running there is nothing to stop, and the sound and particles are
        // left as they are.
        if(m_Coroutine == null) { return; }
        StopCoroutine(m_Coroutine);
        m_Audio?.Stop();
        m_LiquidParticles.EnableEmission(false);
        m_Coroutine = null;
    }
    public override void ActionDown(Vector3 mousePosition, int index) {
        base.ActionDown(mousePosition, index);
        m_FillAnimation.Play();
        // The click spill starts only when nothing is running, so a click never cuts a pour short.
        // The fill animation still replays.
        if(m_Coroutine == null) {
            m_Coroutine = StartCoroutine(ShortSpillOnClick());
        }
    }
    IEnumerator PouringCoroutineMethod() {
        yield return new WaitForSeconds(0.5f);
        m_FillAnimation.Play();
        yield return new WaitForSeconds(0.2f);
        m_LiquidParticles.EnableEmission(true);
        m_Audio = SoundManager.Instance.CreateAudio(CastleSounds.WaterLoop, 0, false, transform, true);
        var snappers = GetSnappedSnappers();
        LiquidContainer destinationLC = null;
        // Only the first slot of the holder is checked for a container to fill.
        if(snappers[0] != null) {
            destinationLC = snappers[0].GetComponent<LiquidContainer>();
        }
        if(destinationLC != null) {
            float time = 2f;
            // The container is filled once per frame for about two seconds, so the number of calls
            // depends on the frame rate. At 60 fps that is roughly 120 calls.
            while(time > 0) {
                time -= Time.deltaTime;
                destinationLC.ChangeLiquidLevel(10, null, m_FillLiquidColor, true);
                yield return null;
            }
        } else {
            yield return new WaitForSeconds(1.5f);
        }
        m_Audio?.Stop();
        m_LiquidParticles.EnableEmission(false);
        // Clearing the field lets a later click start a spill and lets Release skip its cleanup.
        m_Coroutine = null;
    }
    IEnumerator ShortSpillOnClick() {
        yield return new WaitForSeconds(0.2f);
        m_LiquidParticles.EnableEmission(true);
        m_Audio = SoundManager.Instance.CreateAudio(CastleSounds.WaterLoop, 0, false, transform, true);
        yield return new WaitForSeconds(0.5f);
        m_Audio?.Stop();
        m_LiquidParticles.EnableEmission(false);
        m_Coroutine = null;
    }
}
