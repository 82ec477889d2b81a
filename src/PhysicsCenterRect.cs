/*
 * Each LateUpdate moves this transform onto the world position of the screen centre, on x if m_X
 * is set and on y if m_Y is set. Any axis not selected keeps its current value.
 */
using UnityEngine;

public class PhysicsCenterRect : AdvancedMonoBehaviour
{
    [SerializeField]
    protected bool m_X;
    [SerializeField]
    protected bool m_Y;

    private void LateUpdate()
    {
        Refresh();
    }

    protected void Refresh()
    {
        Vector3 pos = transform.position;

        Vector2 screenSize = new Vector2(Screen.width / 2.0f, Screen.height / 2.0f);
        Vector3 screenCenter = CameraControll.Instance.GetCamera().ScreenToWorldPoint(screenSize);

        if(m_X)
        {
            pos.x = screenCenter.x;
        }
        if(m_Y)
        {
            pos.y = screenCenter.y;
        }

        transform.position = pos;
    }
}
