using UnityEngine;

/// <summary>
/// за движение паука отвечают два параметра - кривая sin
/// и время
/// </summary>
public class SpiderIdlePlacementModel : PlacementModelBase
{
    protected Vector3 m_StartPosition;
    protected float m_Time;

    public override void Construct()
    {
        m_StartPosition = GetTransform().localPosition;
        m_Time = Mathf.PI * 3f / 2f;
        SetProcessing(true);
    }

    public override void Update()
    {
        m_Time += 2f * Time.deltaTime;
        //пусть максимальное значение - 1, минимальное, соответственно 0
        float y = (0.5f * (Mathf.Sin(m_Time) + 1f));
        GetTransform().localPosition = new Vector3(0, -y, 0) + m_StartPosition;
    }

    public override void InstantFinalization()
    {
        GetTransform().localPosition = m_StartPosition;
    }

    public override void Destruct()
    {
        base.Destruct();
        SetProcessing(false);
    }
}
