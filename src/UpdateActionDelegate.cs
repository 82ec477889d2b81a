/// <summary>
/// Callback with no arguments that returns a bool to its caller.
/// </summary>
public delegate bool UpdateActionDelegate();
