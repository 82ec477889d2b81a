/// <summary>
/// When switched on, after the base handling, makes every CharacterTriggerHand under the parent
/// release everything it holds by forced unmount.
/// </summary>
public class BabyLeftHandDecisionType : LeftHandDecisionType
{
    public override void SetOn(bool e)
    {
        base.SetOn(e);

        if (e)
        {
            m_Parent.RunChilds<CharacterTriggerHand, ObjectBase>(t =>
            {
                t.UnMountForcedAll();
            });
        }
    }
}
