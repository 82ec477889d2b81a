/// <summary>
/// Callback taking the two-state animation's flag, where true means on.
/// </summary>
public delegate void OptiTwoStateAnimationDelegate(bool on);
