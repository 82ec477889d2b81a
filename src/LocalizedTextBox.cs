/*
 * Extends LocalizedText so that, after each translation, a TextMesh's character size is rescaled
 * to make the rendered text fit inside the m_Box width and height. It also runs in edit mode.
 */
using UnityEngine;


[ExecuteInEditMode]
public class LocalizedTextBox : LocalizedText 
{
    [SerializeField]
    protected Vector2      m_Box;

    // ---------------------------------------------------------------------------
    protected override void Translate_Internal(string t)
    {
        base.Translate_Internal(t);
        AutoSize();
    }
    // ---------------------------------------------------------------------------
    protected void AutoSize()
    {
        if (m_TextMesh != null)
        {
            float fSizeOld = m_TextMesh.characterSize;
            MeshRenderer fRenderer = m_TextMesh.GetComponent<MeshRenderer>();
            if (fRenderer != null)
            {
                Vector3 fBound = fRenderer.bounds.size;
                if (fBound.x > 0 && fBound.y > 0)
                {
                    float fScaleX = m_Box.x / fBound.x;
                    float fScaleY = m_Box.y / fBound.y;
                    // Example: a box of 4 by 1 and bounds of 8 by 0.5 give scales of 0.5 and 2.
                    // The smaller, 0.5, halves the size. Text smaller than the box is enlarged the
                    // same way.
                    float fScale = Mathf.Min(fScaleX, fScaleY);
                    if (fScale > 0)
                    {
                        m_TextMesh.characterSize = fSizeOld * fScale;
                    }
                }
            }
        }
    }
}
