/*
 * Extends a water stream with samovar sounds and animations, and with a fill loop that pours into
 * a snapped glass first and otherwise into the stream's containers. Each frame at most one
 * container gains liquid, and only one that accepts FoodSourceContainer and has a fill rate below
 * 100.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Samovaras : WaterStream
{
    [SerializeField]
    protected SoundType m_OpenSoundType;

    [SerializeField]
    protected SoundType m_CloseSoundType;

    [SerializeField]
    protected Animator m_HandleAnim;

    [SerializeField]
    protected Animator m_FaceAnim;

    [SerializeField]
    protected SnapperHolder m_GlassSnapper;

    protected override void SetPouring(bool value, bool silent)
    {
        base.SetPouring(value, silent);

        // Silent calls skip the sounds and triggers and change only what the base pouring sets.
        if (!silent)
        {
            SoundManager.Instance.CreateAudio(value ? m_OpenSoundType.m_SoundEnum : m_CloseSoundType.m_SoundEnum, parent: this.transform);
            SoundManager.Instance.CreateAudio(value ? CastleSounds.Floor2.SamovarasVocal1 : CastleSounds.Floor2.SamovarasVocal2, parent: this.transform);
        }

        if (!silent)
        {
            m_HandleAnim.SetTrigger("Turn");
            m_FaceAnim.SetTrigger("Expression");
        }
    }

    protected override IEnumerator FillLiquidContainerMethod()
    {
        // The flow color is read once, so later changes to it do not reach a loop that is already
        // running.
        Color color = m_Flow.main.startColor.color;

        while (true)
        {
            bool used = false;

            Snapper snapper = m_GlassSnapper.GetAnySnappedSnapper();
            if (snapper != null)
            {
                snapper.RunChilds((LiquidContainer l) =>
                {
                    if (l.Parameters().m_CanTakeFrom.Contains(LiquidContainerType.FoodSourceContainer) && l.GetLiquidFillRate() < 100)
                    {
                        // The amount scales with frame time and rounds to nearest: at 0.02 s, 10.5
                        // gives 10, and at 0.033 s, 17.0 gives 17.
                        int value = (int)(500 * Time.deltaTime + 0.5f);
                        l.ChangeLiquidLevel(value, null, color);
                        used = true;
                    }
                });
            }

            foreach (var container in m_Containers)
            {
                // The used flag stops the loop after the first container is filled, and skips them
                // all when the glass took liquid this frame.
                if (!used && container.Parameters().m_CanTakeFrom.Contains(LiquidContainerType.FoodSourceContainer) && container.GetLiquidFillRate() < 100)
                {
                    int value = (int)(500 * Time.deltaTime + 0.5f);
                    container.ChangeLiquidLevel(value, null, color);
                    used = true;
                }
            }
            
            yield return null;
        }
    }


}
