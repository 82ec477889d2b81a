/// <summary>
/// Registers three placement models: input dragging, selector, and LeviathanPostDragPlacementModel
/// under the "PostDrag" key.
/// </summary>
public class LeviathandCharacterBehaviourModel : StandardDynamicBehaviourModel
{
    public LeviathandCharacterBehaviourModel()
    {
        Add("InputDown", typeof(InputCharacterDraggingPlacementModel));
        Add("Selector", typeof(CharacterSelectorPlacementModel));
        Add("PostDrag", typeof(LeviathanPostDragPlacementModel));
    }
}
