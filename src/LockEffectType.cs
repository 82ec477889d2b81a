/// <summary>
/// Outcome of an unlock attempt, handed to UnlockResultDelegate: succeeded, failed, or locked back.
/// </summary>
public enum LockEffectType
{
    UnlockSucc, UnlockUnsucc, LockBack
}
