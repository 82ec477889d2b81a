/// <summary>
/// содержит состояния реакций на действия с объектом Паука
/// </summary>
public class SpiderDynamicBehaviourModel : StandardStaticBehaviourModel
{
    /// <summary>
    /// заполнение списка состояний- каждое состояние имеет свой класс, который эти состояния будет обрабатывать/изображать
    /// </summary>
    public SpiderDynamicBehaviourModel() {
        Add("InputDown", typeof(SpiderDragPlacementModel), null);
        Add("PostDrag", typeof(SpiderReturnPlacementModel), null);
        Add("IdleGround", typeof(SpiderIdlePlacementModel), null);
    }

    public override void PostLoad()
    {
        //после загрузки объекта - сразу включать анимацию парения
        CreatePlacementModel("IdleGround",string.Empty);
    }

}
