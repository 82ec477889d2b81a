/// <summary>
/// ParticlesController subtype that HorseBrushEffect finds among its children.
/// </summary>
public class HorseHairController : ParticlesController
{
}
