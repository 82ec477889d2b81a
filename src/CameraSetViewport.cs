/*
 * Gives a secondary camera the viewport rect that two corner transforms occupy on the main
 * camera's screen, cropped to the screen's edges. When part of the rect falls off screen, the
 * camera's size and aspect shrink by the visible fraction. This transform also moves by an amount
 * scaled by m_Mul, so the cropped view can be aligned with the uncropped one. Offsets are always
 * added to the position captured in Awake, so they do not build up over frames.
 */
using UnityEngine;

public class CameraSetViewport : MonoBehaviour
{
    [SerializeField]
    protected float m_Mul;
    [SerializeField]
    protected float m_Size;
    [SerializeField]
    protected float m_Aspect;
    [SerializeField]
    protected Transform m_LeftBottom;
    [SerializeField]
    protected Transform m_RightTop;
    [SerializeField]
    protected Camera m_Camera;

    private Camera m_MainCamera;
    private Vector3 m_InitialPosition;

    void Awake()
    {
        m_MainCamera = Camera.main;
        m_InitialPosition = transform.position;
    }

    void LateUpdate()
    {
        Rect nR = new Rect();

        // Converting to Vector2 drops the viewport depth.
        Vector2 l = m_MainCamera.WorldToViewportPoint(m_LeftBottom.position);
        Vector2 r = m_MainCamera.WorldToViewportPoint(m_RightTop.position);

        nR.x = Mathf.Max(l.x, 0);
        nR.y = Mathf.Max(l.y, 0);
        
        float w = r.x - l.x;
        nR.width = w;

        float h = r.y - l.y;
        nR.height = h;

        float sizeXMul = 1.0f;
        if(l.x < 0.0f)
        {
            // Example: l.x = -0.1 and w = 0.5 give a visible fraction of 0.8 and a width of 0.4.
            sizeXMul = 1.0f + l.x / w;
            nR.width = w + l.x;
        }
        if(l.x + w > 1.0f)
        {
            // A negative multiplier marks a cut on the right: l.x = 0.7 and w = 0.5 give -0.6 and
            // a width of 0.3; if both sides overflow, this branch wins.
            sizeXMul = -(1.0f - l.x) / w;
            nR.width = 1.0f - l.x;
        }

        float sizeYMul = 1.0f;
        if(l.y < 0.0f)
        {
            sizeYMul = 1.0f + l.y / h;
            nR.height = h + l.y;
        }
        if(l.y + h > 1.0f)
        {
            sizeYMul = -(1.0f - l.y) / h;
            nR.height = 1.0f - l.y;
        }

        // Abs keeps the side marker from affecting size, which shrinks to the visible fraction of
        // m_Size.
        m_Camera.aspect = m_Aspect * Mathf.Abs(sizeXMul) / Mathf.Abs(sizeYMul);
        m_Camera.orthographicSize = m_Size * Mathf.Abs(sizeYMul);

        // The shift is the cut fraction times aspect times m_Mul, signed by side: a fraction of
        // 0.8, aspect 1.5 and m_Mul 1 give 0.3.
        float screenDiffXMul = (1.0f - Mathf.Abs(sizeXMul)) * m_Aspect * Mathf.Sign(sizeXMul) * m_Mul;
        float screenDiffYMul = (1.0f - Mathf.Abs(sizeYMul)) * Mathf.Sign(sizeYMul) * m_Mul;

        transform.position = m_InitialPosition + new Vector3(screenDiffXMul, screenDiffYMul, 0.0f);

        m_Camera.rect = nR;
    }
}
