/// <summary>
/// Save record extending StateMicroSaveData with a float Offset and an int Dir.
/// </summary>
public class CastleGateMicroSaveData : StateMicroSaveData
{
    public float Offset;
    public int Dir;
}
