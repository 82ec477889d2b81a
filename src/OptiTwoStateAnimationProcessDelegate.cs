/// <summary>
/// Callback with a single float argument for two-state animation processing.
/// </summary>
public delegate void OptiTwoStateAnimationProcessDelegate(float f);
