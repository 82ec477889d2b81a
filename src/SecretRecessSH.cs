/*
 * Hides the m_HideTransform object and its bodies while something is snapped in the recess. It
 * shows them again on release, or when PostLoad finds the recess empty.
 */
using UnityEngine;

public class SecretRecessSH : SnapperHolder
{
    [SerializeField]
    protected Transform m_HideTransform;

    public override void PlayEffects(Snapper snapper)
    {
        base.PlayEffects(snapper);
        SetOn(false);
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);
        SetOn(true);
    }

    public override void PostLoad()
    {
        base.PostLoad();
        SetOn(GetAnySnappedSnapper() == null);
    }

    public void SetOn(bool on)
    {
        // The object is activated first so its bodies are toggled on an active hierarchy, and only
        // then is it left active or not.
        m_HideTransform.gameObject.SetActive(true);
        m_HideTransform.StaticRunChilds((PhysicsBody b) => b.EnableBy(on, GetHashCode().ToString()), false);
        m_HideTransform.gameObject.SetActive(on);
    }
}
