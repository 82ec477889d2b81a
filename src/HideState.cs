/// <summary>
/// How hidden the candidates of a HideCandidates are: fully there, or without interaction, without
/// physics bodies, or out of sight.
/// </summary>
public enum HideState
{
    Normal,
    NoInteraction,
    NoPhysics,
    NoVisual
}
