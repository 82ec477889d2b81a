/*
 * Sets the renderer's sprite to entry n of m_AnimSprites, so n must be a valid index into that
 * array.
 */
using UnityEngine;

public class AnimSpriteChangeWithEvent : MonoBehaviour 
{
    [SerializeField] protected Sprite[] m_AnimSprites;
    [SerializeField] protected SpriteRenderer m_SpriteRender;

    public void ChangeSprite(int n)
    {
        m_SpriteRender.sprite = m_AnimSprites[n];
    }
}
