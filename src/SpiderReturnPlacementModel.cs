using UnityEngine;

/// <summary>
/// после драга паук возвращается к своему родителю (точке подвеса) и снова начинает парить
/// </summary>
public class SpiderReturnPlacementModel : PlacementModelBase
{
    public override void Construct()
    {
        float t = GetTransform().localPosition.magnitude / 10f + 0.15f;
        TweenAdaptive.Begin(GetTransform()).Stop().LocalPosition(Vector3.zero, t).FinishMethod(Finalization).Go();
    }

    protected void Finalization()
    {
        m_Parent.CreatePlacementModel("IdleGround", string.Empty);
    }

    public override void InstantFinalization()
    {
        TweenAdaptive.Begin(GetTransform()).Stop();
        GetTransform().localPosition = Vector3.zero;
        Finalization();
    }
}
