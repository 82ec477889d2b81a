/*
 * Holds only a redirect transform and the NoLeveathate flag, both set in the inspector.
 */
using UnityEngine;

public class GravityParentRedirect : AdvancedMonoBehaviour
{
    public Transform m_RedirectTransform;
    public bool NoLeveathate = false;
}
