/// <summary>
/// Save-state record for a snapped character, adding an animation name.
/// </summary>
public class CharacterSnapperMicroSaveData : StateMicroSaveData
{
	public string Animation;
}
