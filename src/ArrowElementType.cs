/// <summary>
/// Element of an arrow and of the bow that charges it; the value is the index of the arrow's
/// visual. Simple is the plain arrow that a bow does not change.
/// </summary>
public enum ArrowElementType
{
    Simple,
    Fire,
    Ice,
    Lightning
}
