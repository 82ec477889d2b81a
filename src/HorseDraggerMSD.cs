/// <summary>
/// Save record holding FlipObjectDragger's flip flag between GetState and ApplyState.
/// </summary>
public class HorseDraggerMSD : StateMicroSaveData
{
    public bool Flip;
}
