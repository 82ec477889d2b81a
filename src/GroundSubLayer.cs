using UnityEngine;

/// <summary>
/// A layer of ground (sand, water...) on a ground collider: an object that falls on it takes the layer's
/// placement model, with its drop sound and particles, and a character shows the layer's expression.
/// </summary>
public class GroundSubLayer : MonoBehaviour
{
    [SerializeField]
    protected string m_PlacementModelName = "PostDragSubLayer";
    [SerializeField]
    protected ExpressionType m_CharacterExpression = ExpressionType.Default;
    [SerializeField]
    protected SoundType m_DropSound;
    [SerializeField]
    protected ParticleType m_DropParticles;
    [SerializeField]
    protected Vector3 m_DropParticlesOffset;
    [SerializeField]
    protected Vector3 m_CharacterDrawnDisplacement = new Vector3(0f, -0.3f, 0f);

    protected GroundSubLayersHub m_Hub;

    public void SetHub(GroundSubLayersHub hub)
    {
        m_Hub = hub;
    }

    public GroundSubLayersHub GetHub()
    {
        return m_Hub;
    }

    public string GetPlacementModelName()
    {
        return m_PlacementModelName;
    }

    public ExpressionType GetCharacterExpression()
    {
        return m_CharacterExpression;
    }

    public SoundType GetDropSound()
    {
        return m_DropSound;
    }

    public ParticleType GetDropParticles()
    {
        return m_DropParticles;
    }

    public Vector3 GetDropParticlesOffset()
    {
        return m_DropParticlesOffset;
    }

    public Vector3 GetCharacterDrawnDisplacement()
    {
        return m_CharacterDrawnDisplacement;
    }
}
