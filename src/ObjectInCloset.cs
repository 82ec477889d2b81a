/*
 * Places an object along a closet's x range from a scroll factor. It hides the object outside a
 * visible window and toggles a ScrollingSH cut-off near the window edges.
 */
using UnityEngine;

public class ObjectInCloset
{
    Transform m_Transform;
    Vector3 m_InitPosition;

    Vector2 m_VisibleSize;
    Vector2 m_ClosetSize;

    float m_InitFactor;

    public ObjectInCloset(Transform t, Vector2 range, Vector2 visibleRange)
    {
        m_Transform = t;
        m_ClosetSize = range;
        m_VisibleSize = visibleRange;

        m_InitPosition = t.position;
        // The start position as a fraction of the range: range (0,10) with x=4 gives 0.4.
        m_InitFactor = (m_InitPosition.x - m_ClosetSize.x) / (m_ClosetSize.y - m_ClosetSize.x);
    }

    public void SetFactor(float factor)
    {
        float newFactor = 0;
        
        newFactor = factor + m_InitFactor;

        // The factor is an offset added to the initial fraction. SetFactor(0.25) there gives 0.65,
        // so x=6.5, while y and z stay fixed.
        m_Transform.position = new Vector3(newFactor * (m_ClosetSize.y - m_ClosetSize.x) + m_ClosetSize.x, m_InitPosition.y, m_InitPosition.z);

        // A zero visible range turns off hiding and leaves cutOff true.
        if(m_VisibleSize != Vector2.zero)
        {
            bool show = newFactor > m_VisibleSize.x && newFactor < m_VisibleSize.y;
            m_Transform.gameObject.SetActive(show);
        }

        bool cutOff = true;
        if(m_VisibleSize != Vector2.zero)
        {
            bool isVisible    = newFactor > m_VisibleSize.x && newFactor < m_VisibleSize.y;
            // Cut-off is on only within 0.035 inside either window edge. With window (0.2,0.8), a
            // factor of 0.21 cuts off, while 0.5 and 0.9 do not.
            bool isAlmostHere = newFactor > (m_VisibleSize.x + 0.035f) && newFactor < (m_VisibleSize.y - 0.035f);

            if(!isVisible)
            {
                cutOff = false;
            }
            else if(isAlmostHere)
            {
                cutOff = false;
            }
        }

        ScrollingSH resizer = m_Transform.GetComponent<ScrollingSH>();
        if(resizer)
        {
            resizer.SetCutOff(cutOff);
        }
    }
}
