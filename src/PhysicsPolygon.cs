using UnityEngine;

/// <summary>
/// Physics body in the shape of a polygon given by local points. The points are converted to world
/// space by ConvertPolygon (on start and whenever the object was moved by a tween or a drag).
/// </summary>
public class PhysicsPolygon : PhysicsBody
{
    [SerializeField]
    protected Vector2[] m_Points = new Vector2[0];

    protected Vector2[] m_WorldPoints;

    public override void Start()
    {
        ConvertPolygon();
        base.Start();
    }

    public void ConvertPolygon()
    {
        m_WorldPoints = new Vector2[m_Points.Length];
        for (int i = 0; i < m_Points.Length; i++)
            m_WorldPoints[i] = transform.TransformPoint(m_Points[i]);
    }

    public override void Refresh()
    {
        ConvertPolygon();
        base.Refresh();
    }

    public override Vector2[] GetWorldPoints()
    {
        if (m_WorldPoints == null)
            ConvertPolygon();
        return m_WorldPoints;
    }

    public override float GetArea()
    {
        Vector2[] p = GetWorldPoints();
        float area = 0f;
        for (int i = 0, j = p.Length - 1; i < p.Length; j = i++)
            area += p[j].x * p[i].y - p[i].x * p[j].y;
        return Mathf.Abs(area) * 0.5f;
    }
}
