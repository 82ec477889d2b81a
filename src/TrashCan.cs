/// <summary>
/// A destroying holder that accepts a snapper only when its parent object, cast to DynamicObject,
/// reports that it can be recycled.
/// </summary>
public class TrashCan : SnapperHolderDestroy
{    
    protected override bool CanSnapOnlyObjectTest(Snapper snapper)
    {
        return ((DynamicObject)snapper.GetParentObject()).CanRecycle();
    }
}
