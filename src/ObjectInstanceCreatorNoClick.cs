using UnityEngine;

public class ObjectInstanceCreatorNoClick : ObjectInstanceCreator 
{
    public override void ActionDown(Vector3 mousePosition, int index)
    {
        // Do not create on click
    }
}
