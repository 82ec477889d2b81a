/*
 * Emits particle bursts in a repeating cycle. While the component is enabled, a coroutine waits
 * the initial delay. It then loops through the list forever, emitting each entry's count and
 * waiting that entry's time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimedParticleEmiter : MonoBehaviour
{
    [SerializeField]
    protected ParticleSystem m_Particles;
    [SerializeField]
    protected List<ParticleTimeAndCount> m_List = new List<ParticleTimeAndCount>();
    [SerializeField]
    protected float m_InitialDelay;

    /// <summary>
    /// Stopping coroutines here means the next OnEnable restarts the cycle from the initial delay.
    /// </summary>
    private void OnDisable()
    {
        this.StopAllCoroutines();
    }

    private void OnEnable()
    {
        this.StartCoroutine(this.EmmissionProcess());
    }

    public IEnumerator EmmissionProcess()
    {
        yield return new WaitForSeconds(m_InitialDelay);

        while (true)
        {
            if (m_List.Count == 0)
                yield return null;
            for (int i = 0; i < m_List.Count; i++)
            {
                m_Particles.Emit(m_List[i].m_Count);
                m_Particles.Play();
                yield return new WaitForSeconds(m_List[i].m_Time);
            }
        }
    }
}
