/// <summary>
/// Registers only two placement models, InputDown dragging and Selector, for this character
/// behaviour.
/// </summary>
public class PrimitiveCharacterBehaviourModel : StandardDynamicBehaviourModel
{
    public PrimitiveCharacterBehaviourModel()
    {
        Add("InputDown", typeof(InputCharacterDraggingPlacementModel));
        Add("Selector", typeof(CharacterSelectorPlacementModel));
    }
}
