/*
 * Bobs each snap slot up and down on a sine wave while any snapper is held. The wave is centred on
 * the slot positions recorded at Init. When nothing is snapped, Update leaves the slots where they
 * stopped.
 */
using UnityEngine;

public class WaterSnapperHolder : SnapperHolderAnySnapper
{
    [SerializeField]
    protected float m_Distance; 
    [SerializeField]
    protected float m_Speed;

    protected bool m_Snapped;
    protected float m_Time;
    protected Vector3[] m_Positions;

    protected override void Init()
    {
        base.Init();

        // The phase starts at a random value between 0 and 2.999 s, because Random.Range with
        // integers excludes the maximum.
        m_Time = UnityEngine.Random.Range(0, 3000) / 1000f;
        m_Positions = new Vector3[m_SnapTransforms.Count];

        for (int i = 0; i < m_Positions.Length; i++)
        {
            m_Positions[i] = m_SnapTransforms[i].localPosition;
        }
    }

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);

        m_Snapped = true;
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);

        // Stays true only while some snapper is still attached after this release.
        m_Snapped = GetAnySnappedSnapper() != null;
    }

    protected void Update()
    {
        if (m_Snapped)
        {
            m_Time += Time.deltaTime;

            for (int i = 0; i < m_SnapTransforms.Count; i++)
            {
                Vector3 pos = m_Positions[i];
                // Each slot is offset by 2.5 s of time. The height swings by up to m_Distance
                // around the recorded position.
                pos.y += m_Distance * Mathf.Sin(m_Speed * (m_Time + i * 2.5f));

                m_SnapTransforms[i].localPosition = pos;
            }
        }
    }

    public override void ResetState()
    {
        base.ResetState();

        m_Snapped = false;
    }
}
