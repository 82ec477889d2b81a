/// <summary>
/// Holds a single public float time value, m_Time.
/// </summary>
public class InteractionTimeEntity
{
    public float m_Time;
}
