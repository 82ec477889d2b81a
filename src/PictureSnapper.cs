/*
 * Snapper that logs a one-time Picture_revealed analytics event after its base press handling.
 */
using UnityEngine;

public class PictureSnapper : Snapper
{
    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        AnalyticsManager.Instance.SingleTimeObject("Picture_revealed");
    }
}
