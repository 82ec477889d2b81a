using UnityEngine;

public class PictureSnapper : Snapper
{
    public override void ActionDown(Vector3 mousePosition)
    {
        base.ActionDown(mousePosition);
        AnalyticsManager.Instance.SingleTimeObject("Picture_revealed");
    }
}
