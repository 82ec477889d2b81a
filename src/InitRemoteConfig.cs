/// <summary>
/// Adds nothing to InitRemoteConfigBase; all behavior comes from the base.
/// </summary>
public class InitRemoteConfig : InitRemoteConfigBase
{
}
