/*
 * Fits a secondary orthographic camera to the part of a bounded world box that the main camera
 * currently shows. Each LateUpdate first computes the main camera's visible world rectangle, then
 * clamps its corners into the box between m_LeftBottom and m_RightTop, then centres the secondary
 * camera on the clamped region. It also gives that camera a matching aspect and size and a
 * viewport rect placed where the region appears on screen. These steps must run in that order,
 * because each one reads fields that the one before it writes. The sizes come from
 * orthographicSize, so the main camera is treated as orthographic.
 */
using UnityEngine;

public class CameraSetResolution : MonoBehaviour
{
    [SerializeField]
    protected Transform m_LeftBottom;
    [SerializeField]
    protected Transform m_RightTop;
    [SerializeField]
    protected Camera m_Camera;

    private Camera m_MainCamera;
    private Rect m_CameraWorldRect;
    private Vector3 m_CurLeftBottom;
    private Vector3 m_CurRightTop;

    public void SetTransforms(Transform l, Transform r)
    {
        m_LeftBottom = l;
        m_RightTop = r;
    }

    void Start()
    {
        // Cached in Start, which Unity runs before the first LateUpdate.
        m_MainCamera = Camera.main;
    }

    void LateUpdate()
    {
        CalculateMainCameraWorldRect();

        RepositionCameraCorners();

        ApplyCameraValues();
    }

    void ApplyCameraValues()
    {
        m_Camera.transform.position = (m_CurRightTop + m_CurLeftBottom) / 2;

        // When the main view lies wholly above or below the box, the clamped height is zero and an
        // empty viewport rect stops the camera from drawing.
        if (m_CurRightTop.y - m_CurLeftBottom.y <= 0f)
        {
            m_Camera.rect = new Rect();
            return;
        }

        // Example: a clamped region 4 wide and 2 high gives aspect 2 and orthographic size 1.
        m_Camera.aspect = (m_CurRightTop.x - m_CurLeftBottom.x) / (m_CurRightTop.y - m_CurLeftBottom.y); ;
        m_Camera.orthographicSize = (m_CurRightTop.y - m_CurLeftBottom.y) / 2;

        Rect nR = new Rect();
        // The unclamped bound corner is used here: if it lies left of or below the screen, its
        // viewport coordinate is negative and clamps to 0, which is where the clamped corner sits.
        nR.x = Mathf.Max(m_MainCamera.WorldToViewportPoint(m_LeftBottom.position).x, 0);
        nR.y = Mathf.Max(m_MainCamera.WorldToViewportPoint(m_LeftBottom.position).y, 0);

        // The viewport width is the region's width as a fraction of the main camera's visible
        // width: a main camera with size 5 and aspect 2 shows 20 units, so a 4-unit region gives
        // 0.2.
        nR.width = m_Camera.orthographicSize * m_Camera.aspect / (m_MainCamera.orthographicSize * m_MainCamera.aspect);
        nR.height = m_Camera.orthographicSize / m_MainCamera.orthographicSize;

        m_Camera.rect = nR;
    }

    void RepositionCameraCorners()
    {
        Vector3 boundLefBot = m_LeftBottom.position;
        Vector3 boundRightTop = m_RightTop.position;

        Vector3 temp;
        // Both corners start from m_RightTop's position, so each keeps that transform's z.
        temp = m_RightTop.position;
        // Example: with the view's right edge at 12 and the box spanning 0 to 10, x clamps to 10.
        temp.x = Mathf.Clamp(m_CameraWorldRect.x + m_CameraWorldRect.width, boundLefBot.x, boundRightTop.x);
        temp.y = Mathf.Clamp(m_CameraWorldRect.y + m_CameraWorldRect.height, boundLefBot.y, boundRightTop.y);
        m_CurRightTop = temp;

        temp = m_RightTop.position;
        temp.x = Mathf.Clamp(m_CameraWorldRect.x, boundLefBot.x, boundRightTop.x);
        temp.y = Mathf.Clamp(m_CameraWorldRect.y, boundLefBot.y, boundRightTop.y);
        m_CurLeftBottom = temp;
    }

    void CalculateMainCameraWorldRect()
    {
        float halfCamHeight = m_MainCamera.orthographicSize;
        float halfCamWidth = halfCamHeight * m_MainCamera.aspect;

        // The rect runs from the camera centre minus half the view size, with the full view size
        // as its width and height.
        m_CameraWorldRect = new Rect((m_MainCamera.transform.position.x - halfCamWidth),
               (m_MainCamera.transform.position.y - halfCamHeight),
               halfCamWidth * 2f,
               halfCamHeight * 2f);
    }
}
