/*
 * A touchable object holding a SideBanner reference; a touch-down only runs the base handling.
 */
using UnityEngine;

public class ShowAdBanner : InteractableObject
{
    public SideBanner m_Banner;
    
    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
    }

    
}
