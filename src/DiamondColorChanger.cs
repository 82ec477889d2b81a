/*
 * Recolors a snapped diamond by pairing animation clips with a color tween. ChangeColor captures
 * the currently shown water colors as start values, stores the targets, sets m_InProcess and
 * crossfades into the change clip. TweenColors lerps the water materials and particle colors
 * toward the targets, and Change clears m_InProcess and recolors the diamond if its color differs.
 * Saving or disabling during a change jumps straight to the final colors and result. Saved state
 * holds the target colors and the target enum.
 */
using System.Collections;
using UnityEngine;

public class DiamondColorMicroSaveData : StateMicroSaveData
{
    public uint FrontColor;
    public uint BackColor;
    public int EnumColor;
}

public class DiamondColorChanger : DiamondSnapperHolder
{
    [SerializeField] protected MeshRenderer m_FrontWater;
    [SerializeField] protected MeshRenderer m_BackWater1;
    [SerializeField] protected MeshRenderer m_BackWater2;
    [SerializeField] protected ParticleSystem m_Bubbles;
    [SerializeField] protected ParticleSystem m_Steam;
    [SerializeField] protected Animation m_Animation;

    /// <summary>
    /// True from ChangeColor until Change runs; the bottle refuses new changes while it is set, and
    /// ResetProcess finishes the change early when it is set.
    /// </summary>
    private bool m_InProcess;
    /// <summary>
    /// m_ColorFront and m_ColorBack are the tween targets; m_CurrentFrontColor and
    /// m_CurrentBackColor are the start colors captured in ChangeColor.
    /// </summary>
    private Color m_Color, m_ColorFront, m_ColorBack, m_CurrentFrontColor, m_CurrentBackColor;
    /// <summary>
    /// The target diamond color; it starts as Blue, so a Blue diamond stays unchanged until another
    /// color is chosen.
    /// </summary>
    private Diamond.DiamondColors m_ColorEnum = Diamond.DiamondColors.Blue;

    private const string m_IdleAnimation = "IdleAnimation";
    private const string m_ChangeAnimation = "ChangeAnimation";
    private const string m_SnapChangeAnimation = "SnapChangeAnimation";

    public override void Snap(Snapper snapper)
    {
        // Release before snap
        foreach (Snapper s in GetSnappedSnappers())
        {
            // Every held snapper is force-released first, so the holder ends up with only the new
            // one.
            if (s != null)
            {
                ForcedRelease(s);
            }
        }
        base.Snap(snapper);
    }

    public void ChangeColor(Color colorFront, Color colorBack, Diamond.DiamondColors colorEnum)
    {
        SoundManager.Instance.CreateAudio(MountainSounds.Floor1.LabAlchemy, 0, false, transform);
        m_ColorEnum = colorEnum;
        m_ColorFront = colorFront;
        m_ColorBack = colorBack;
        // Start colors are read from the materials, so a tween starts from what is shown, even if
        // a previous tween was interrupted.
        m_CurrentFrontColor = m_FrontWater.material.color;
        m_CurrentBackColor = m_BackWater1.material.color;

        m_InProcess = true;
        m_Animation.CrossFade(m_ChangeAnimation);
        // Queues a return to the idle clip after the change clip finishes.
        m_Animation.CrossFadeQueued(m_IdleAnimation);
    }
    public void TweenColors()
    {
        StartCoroutine(ColorChangeRoutine());
    }
    public void Change()
    {
        // Cleared before the check, so the process ends even when there is nothing to recolor.
        m_InProcess = false;
        if (CanChange())
        {
            ChangeDiamond();
        }
    }
    public void Effects()
    {
        // The smoke and the achievement run only when something is snapped; the smoke sits 0.6 up
        // and -5 on z from the holder, at half scale.
        if (GetAnySnappedSnapper() != null)
        {
            GameObject effect = ParticleManager.CreateEffect(ParticleType.MNT_CannonSmoke, transform.position + new Vector3(0, 0.6f, -5), 2);
            effect.transform.localScale = Vector3.one * 0.5f;

            this.RunChildsObjectScope<AchievementMarker>(m => m.StartAchievement(AchievementType.SimpleAchievement, 0.5f));
        }
    }

    public void SoundEffects()
    {
        if (GetAnySnappedSnapper() != null)
            PlayDefaultSound(GetAnySnappedSnapper().transform);
    }

    /// <summary>
    /// Time advances by twice deltaTime per step, so the lerp finishes in about half a second; at
    /// 60 fps that is about 30 steps.
    /// </summary>
    private IEnumerator ColorChangeRoutine()
    {
        float time = 0;
        while (time < 1)
        {
            ChangeObjectsColor(Color.Lerp(m_CurrentFrontColor, m_ColorFront, time), 
                Color.Lerp(m_CurrentBackColor, m_ColorBack, time));

            time += Time.deltaTime * 2;
            yield return new WaitForSeconds(Time.deltaTime);
        }
        // The loop stops before time reaches 1, so this final call lands exactly on the targets.
        ChangeObjectsColor(m_ColorFront, m_ColorBack);
    }
    private void ChangeDiamond()
    {
        Diamond diamond = GetAnySnappedSnapper().GetComponent<Diamond>();
        // Keeps the shape and swaps only the color; the new shape is parented under the existing
        // m_Scale, so the size already set still applies.
        diamond.CreateDiamond(diamond.GetShape(), m_ColorEnum);
    }

    public override void PlayEffects(Snapper snapper)
    {
        base.PlayEffects(snapper);
        // Plays the snap-change clip only if the snapped diamond can actually change, then returns
        // to idle.
        if (CanChange())
        {
            m_Animation.CrossFade(m_SnapChangeAnimation);
            m_Animation.CrossFadeQueued(m_IdleAnimation);
        }
    }

    protected override GameObject PlayDefaultParticles(Transform snapper)
    {
        if (Parameters().m_Effect != ParticleType.Null)
        {
            // Spawned one unit along -z from the snapper, and every child particle system is
            // tinted with the current back water color.
            GameObject p = ParticleManager.CreateEffect(Parameters().m_Effect, snapper.position - Vector3.forward, 2f);
            AdvancedMonoBehaviour.StaticRunChilds<ParticleSystem>(p.transform, x =>
            {
                x.SetStartColor(m_BackWater1.material.color);
            }, false);
            return p;
        }
        return null;
    }
    /// <summary>
    /// False when nothing is snapped, when the snapped object has no Diamond, or when the diamond
    /// is already the target color.
    /// </summary>
    private bool CanChange()
    {
        if (GetAnySnappedSnapper() == null)
            return false;

        Diamond diamond = GetAnySnappedSnapper().GetComponent<Diamond>();
        if (diamond == null)
            return false;

        if (diamond.GetColor() == m_ColorEnum)
            return false;

        return true;
    }

    private void ChangeObjectsColor(Color colorFront, Color colorBack)
    {
        m_FrontWater.material.color = colorFront;
        m_BackWater1.material.color = colorBack;
        m_BackWater2.material.color = colorBack;
        m_Bubbles.SetStartColor(colorBack);
        m_Steam.SetStartColor(colorBack);
    }

    public override void PreSave()
    {
        base.PreSave();
        // Finishes any running change before saving, so the saved colors and the diamond match the
        // end result.
        ResetProcess();
        m_Animation.Play(m_IdleAnimation);
    }

    private void ResetProcess()
    {
        // Stops the tween, applies the target colors at once and runs Change, so the diamond still
        // receives its new color.
        if (m_InProcess)
        {
            StopAllCoroutines();
            ChangeObjectsColor(m_ColorFront, m_ColorBack);
            Change();
            m_InProcess = false;
        }
    }

    private void OnDisable()
    {
        // Disabling during a change completes it at once instead of leaving the colors partway.
        ResetProcess();
    }

    private void OnEnable()
    {
        m_Animation.Play(m_IdleAnimation);
    }
    public override StateMicroSaveData GetState()
    {
        DiamondColorMicroSaveData data = new DiamondColorMicroSaveData();

        // Stores the target colors rather than the colors shown mid-tween.
        data.FrontColor = ColorConverter.Convert(m_ColorFront);
        data.BackColor = ColorConverter.Convert(m_ColorBack);
        data.EnumColor = (int)m_ColorEnum;

        return data;
    }

    public bool IsInProgress()
    {
        return m_InProcess;
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        DiamondColorMicroSaveData trueData = (DiamondColorMicroSaveData)data;
        m_ColorEnum = (Diamond.DiamondColors)trueData.EnumColor;
        m_ColorFront = ColorConverter.Convert(trueData.FrontColor);
        m_ColorBack = ColorConverter.Convert(trueData.BackColor);
        // Applies the saved colors directly with no tween; m_InProcess is left as it was.
        ChangeObjectsColor(m_ColorFront, m_ColorBack);
    }
}
