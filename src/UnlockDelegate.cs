/// <summary>
/// Parameterless callback type with no result, for unlock handling.
/// </summary>
public delegate void UnlockDelegate();
