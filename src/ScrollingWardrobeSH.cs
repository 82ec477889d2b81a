/*
 * Scrolling holder that refuses snaps when a collider tagged WardrobeDoor lies along a ray from
 * its position toward negative z.
 */
using UnityEngine;

public class ScrollingWardrobeSH : ScrollingSH
{
    public override bool CanSnap(Snapper snapper)
    {
        // The base check always runs first; a door hit overrides its result to false.
        var baseCanSnap = base.CanSnap(snapper);
        RaycastHit2D[] hits = Physics2D.GetRayIntersectionAll(new Ray(transform.position, Vector3.back));
        foreach(RaycastHit2D hit in hits)
        {
            if(hit.collider != null && hit.collider.CompareTag("WardrobeDoor"))
            {
                baseCanSnap = false;
                break;
            }
        }
        return baseCanSnap;
    }
}
