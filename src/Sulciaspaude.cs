/*
 * Pours colored liquid into whatever sits in m_Holder. The first click pours the built-in color
 * and opens snapping, and after that each snapped food item pours its own color. A pour is one
 * coroutine: a splash, a 0.5 s wait, a particle stream with a loop sound, 2 s of filling (or 1.5 s
 * when nothing can take liquid), then FinalizeAction. The First flag and the color are saved and
 * restored.
 */
using UnityEngine;
using System.Collections;

public class SulciaspaudeMicroSaveData : StateMicroSaveData
{
    /// <summary>
    /// True until the first pour, and while it is true the contents are shown and nothing may snap.
    /// </summary>
    public bool First;
    /// <summary>
    /// Packed from the color by ColorConverter.
    /// </summary>
    public uint Color;
}

public class Sulciaspaude : SnapperHolderDestroy
{
    [SerializeField]
    protected Color m_Color;

    [SerializeField]
    protected ParticleSystem m_Particle;

    [SerializeField]
    protected ParticleSystem m_Splash;

    [SerializeField]
    protected Animation m_Animation;

    [SerializeField]
    protected Transform m_Contents;

    [SerializeField]
    protected SnapperHolder m_Holder;

    protected bool m_First = true;
    
    protected AudioElement m_Audio;
    protected Coroutine m_Coroutine;

    public override bool CanSnap(Snapper snapper)
    {
        // Snapping stays closed until the first click pour clears m_First.
        return !m_First && base.CanSnap(snapper);
    }

    public override void PlayEffects(Snapper snapper)
    {
        base.PlayEffects(snapper);
        snapper.GetParentObject().Run((FoodParameters p) => PlayPouring(p.m_Color));
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        if (m_Coroutine == null && m_First)
        {
            PlayPouring(m_Color);
        }
    }

    public void PlayPouring(Color color)
    {
        // A new pour ends the running one first, so only one coroutine and one loop sound exist at
        // a time.
        if (m_Coroutine != null)
        {
            FinalizeAction();
        }
        SoundManager.Instance.CreateAudio(DropSounds.Tesla, 0.2f, parent: transform);
        m_Color = color;

        var main = m_Splash.main;
        main.startColor = color;
        m_Splash.Play();

        m_Coroutine = StartCoroutine(PouringCoroutineMethod(m_First));
        
        m_First = false;

        // Speed 1 plays the clip normally, while FinalizeAction replays it at 100000 so it reaches
        // its end almost at once.
        m_Animation[m_Animation.clip.name].speed = 1;
        m_Animation.Play();
    }

    protected void ShowContent(bool b)
    {
        m_Contents.gameObject.SetActive(b);
        m_Contents.transform.localPosition = Vector3.zero;
    }

    IEnumerator PouringCoroutineMethod(bool firstTime)
    {
        yield return new WaitForSeconds(0.5f);

        var main = m_Particle.main;
        main.startColor = m_Color;
        m_Particle.EnableEmission(true);

        m_Audio = SoundManager.Instance.CreateAudio(CastleSounds.WaterLoop, parent: transform);

        var snapped = m_Holder.GetSnappedSnappers();

        LiquidContainer destinationLC = null;

        if (snapped[0] != null)
        {
            destinationLC = snapped[0].GetComponent<LiquidContainer>();
        }
        

        if (destinationLC != null)
        {
            float time = 2;
            while (time > 0)
            {
                time -= Time.deltaTime;
                // Adds 10 per frame for 2 s, so the total depends on frame rate: at 60 frames per
                // second it is about 1200.
                destinationLC.ChangeLiquidLevel(10, null, m_Color);
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
        }

        FinalizeAction();
    }

    protected void FinalizeAction()
    {
        // When called as the coroutine's last step, this also stops that coroutine.
        StopAllCoroutines();
        
        if (m_Audio != null)
        {
            m_Audio.Stop();
            m_Audio = null;
        }

        m_Particle.EnableEmission(false);
        m_Coroutine = null;

        ShowContent(false);

        m_Animation[m_Animation.clip.name].speed = 100000;
        m_Animation.Play();
    }

    protected void OnEnable()
    {
        // Unity stops coroutines when the GameObject is deactivated, which leaves m_Coroutine set,
        // so that pour is finished here on re-enable.
        if (m_Coroutine != null)
        {
            FinalizeAction();
        }
    }

    public override void ResetState()
    {
        base.ResetState();
        if (m_Coroutine != null)
        {
            FinalizeAction();
        }
        ShowContent(true);
    }

    public override StateMicroSaveData GetState()
    {
        return new SulciaspaudeMicroSaveData() { First = this.m_First, Color = ColorConverter.Convert(m_Color) };
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        var xData = (SulciaspaudeMicroSaveData)data;

        m_Color = ColorConverter.Convert(xData.Color);
        m_First = xData.First;
        // Contents are shown only if the saved state had not poured yet.
        ShowContent(xData.First);
    }
}
