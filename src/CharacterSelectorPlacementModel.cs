/*
 * Places a character in the selection bar. Construct parents it under CharacterSelection, shrinks
 * it to the bar's width and plays StaticIdle. SetPosition tweens it to a slot, and m_Position
 * holds the target that the tween end and InstantFinalization snap to.
 */
using UnityEngine;

public class CharacterSelectorPlacementModel : StandardDynamicPlacementModel
{
    protected Vector3 m_Position;

    /// <summary>
    /// Only shrinks, never enlarges, and scales x and y evenly. For example, a bottom width of 4
    /// with m_WidthInGUI of 2 gives 0.5.
    /// </summary>
    public static Vector3 GetScaleInGui(Transform t)
    {
        float scale = 1f;
        CharacterBase c = t.GetComponent<CharacterBase>();
        ObjectBottom b = t.GetComponent<ObjectBottom>();
        if (c != null && c.Parameters() != null && b != null && b.GetWidth() > c.Parameters().m_WidthInGUI)
            scale = c.Parameters().m_WidthInGUI / b.GetWidth();
        return new Vector3(scale, scale, 1f);
    }

    public override void Construct()
    {
        base.Construct();
        if (CharacterSelection.Instance != null && !GetTransform().IsChildOf(CharacterSelection.Instance.transform))
            GetTransform().parent = CharacterSelection.Instance.transform;
        // This is read after reparenting, so the value is in CharacterSelection's local space.
        m_Position = GetTransform().localPosition;
        GetTransform().localScale = GetScaleInGui(GetTransform());
        this.Run(delegate(CharacterAnimator c)
        {
            c.SetMainAnimation("StaticIdle");
        });
    }

    public void SetPosition(Vector3 position)
    {
        CharacterBase c = GetTransform().GetComponent<CharacterBase>();
        if (c != null && c.Parameters() != null)
            position += c.Parameters().m_PositionInGUICorrection;
        m_Position = position;
        TweenAdaptive.Begin(GetTransform()).Stop().LocalPosition(position, 0.3f).FinishMethod(AllTweensFinished).Go();
    }

    protected override void AllTweensFinished()
    {
        // Setting the position again at the end makes sure the character stops exactly on the
        // target.
        GetTransform().localPosition = m_Position;
    }

    public override void InstantFinalization()
    {
        TweenAdaptive.Begin(GetTransform()).Stop();
        GetTransform().localPosition = m_Position;
    }
}
