/// <summary>
/// Callback receiving the LockEffectType outcome of an unlock attempt.
/// </summary>
public delegate void UnlockResultDelegate(LockEffectType l);
