/*
 * Turns the sink on or off: it swaps the liquid settings, pauses or resumes the audio loop, and
 * starts or stops the flow.
 */
using UnityEngine;

public class Sink : WaterStream
{
    [SerializeField]
    protected DataLiquidContainer m_TurnedOnData;
    [SerializeField]
    protected DataLiquidContainer m_TurnedOffData;

    protected override void SetPouring(bool value, bool silent)
    {
        m_LiquidStream.GetComponent<LiquidContainer>().SetParameters(value ? m_TurnedOnData : m_TurnedOffData);
        // Pause(!value) pauses the loop when switching off and resumes it when switching on;
        // nothing happens if there is no loop.
        m_AudioLoop?.Pause(!value);
        if (value)
        {
            m_Flow.Play();
            StartFillIfNeeded();
        }
        else
        {
            m_Flow.Stop();
            StopAllCoroutines();
        }
    }
}
