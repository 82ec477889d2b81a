/*
 * Water pump pipe whose flow is started and stopped by its own animation. TogglePouring plays the
 * flow clip, and the clip's "Enable" and "Disable" key frames open and close the stream. While
 * pouring, FillLiquidContainerMethod feeds the containers under the snapper in m_Snapper first,
 * falling back to the first suitable container in m_Containers. The pipe contributes no saved
 * state, and OnEnable returns it to idle and closed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterPipe : WaterStream
{
    [SerializeField]
    protected Animation m_PourAnimation;
    [SerializeField]
    protected SnapperHolder m_Snapper;

    private const string m_IdleAnimation = "WaterPipeIdle";
    private const string m_FlowAnimation = "WaterPipeFlow";

    protected override void TogglePouring()
    {
        // Toggles are ignored while any clip plays, so the flow clip can't be restarted mid-run.
        if (!m_PourAnimation.isPlaying)
        {
            m_PourAnimation.Play(m_FlowAnimation);
            SoundManager.Instance.CreateAudio(MountainSounds.Floor2.WaterPump, 0.0f, false, transform);
        }
    }
    public override void AnimationKeyFrame(string key)
    {
        if (key == "Enable")
        {
            m_IsOpen = true;
            SetPouring(true, false);
        }
        if (key == "Disable")
        {
            m_IsOpen = false;
            SetPouring(false, false);
        }
    }

    protected override IEnumerator FillLiquidContainerMethod()
    {
        // The colour is read once, when the coroutine starts.
        Color color = m_Flow.main.startColor.color;

        // Runs once per frame until the coroutine is stopped.
        while (true)
        {
            bool used = false;

            Snapper snapper = m_Snapper.GetAnySnappedSnapper();
            if (snapper != null)
            {
                snapper.RunChilds<LiquidContainer>((l) =>
                {
                    // Only containers that accept FoodSourceContainer and are under 100 percent
                    // are fed, and every such container under the snapper is filled in the same
                    // frame.
                    if (l.Parameters().m_CanTakeFrom.Contains(LiquidContainerType.FoodSourceContainer))
                    {
                        if (l.GetLiquidFillRate() < 100)
                        {
                            // The rate is about 700 units per second, rounded: at a 0.016 s frame,
                            // 11.2 + 0.5 truncates to 11.
                            int delta = (int)(700 * Time.deltaTime + 0.5f);
                            l.ChangeLiquidLevel(delta, null, color, false);

                            used = true;
                        }
                    }
                });
            }

            // Skipped once a snapped container has taken water; otherwise only the first matching
            // entry is filled, because used stops the rest.
            foreach (LiquidContainer l in m_Containers)
                if (!used && l.Parameters().m_CanTakeFrom.Contains(LiquidContainerType.FoodSourceContainer))
                    if (l.GetLiquidFillRate() < 100)
                    {
                        int delta = (int)(700 * Time.deltaTime + 0.5f);
                        l.ChangeLiquidLevel(delta, null, color, false);

                        used = true;
                    }

            yield return null;
        }
    }

    protected override void OnEnable()
    {
        m_PourAnimation.Play(m_IdleAnimation);
        SetPouring(false, true);
        m_IsOpen = false;
    }

    /// <summary>
    /// No state is saved or applied; OnEnable sets the pipe's starting state instead.
    /// </summary>
    public override void ApplyState(StateMicroSaveData data) { }
    public override StateMicroSaveData GetState()
    {
        return null;
    }
}
