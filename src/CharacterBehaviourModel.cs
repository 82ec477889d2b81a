/// <summary>
/// Registers five named placement models for a character, mapping each behaviour key, such as
/// "InputDown" or "Snap", to the model type that handles it.
/// </summary>
public class CharacterBehaviourModel : StandardDynamicBehaviourModel
{
    public CharacterBehaviourModel()
    {
        Add("InputDown", typeof(InputCharacterDraggingPlacementModel));
        Add("Selector", typeof(CharacterSelectorPlacementModel));
        Add("IdleGround", typeof(CharacterIdleStandingPlacementModel));
        Add("Snap", typeof(CharacterSnapPlacementModel));
        Add("IdleAfterMountOrSnap", typeof(CharacterIdleAfterMountOrSnapPlacementModel));
    }
}
