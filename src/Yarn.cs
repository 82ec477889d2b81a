/*
 * Yarn that a loom can take. It holds the dress prefab the loom weaves from it and the colour used
 * for the loom's thread line. Its stick is hidden when it is snapped into the loom and shown again
 * on reset.
 */
using UnityEngine;

public class Yarn : InteractableObject
{
    [SerializeField]
    protected Transform m_ColorTransform;

    [SerializeField]
    protected Transform m_StickTransform;

    [SerializeField]
    protected GameObject m_DressToCreate;

    [SerializeField]
    protected Color m_Color;

    public void ShowStick(bool value)
    {
        m_StickTransform.gameObject.SetActive(value);
    }

    public GameObject GetDress()
    {
        return m_DressToCreate;
    }

    public Color GetColor()
    {
        return m_Color;
    }

    public override void ResetState()
    {
        base.ResetState();
        ShowStick(true);
    }
}
