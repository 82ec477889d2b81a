/// <summary>
/// Hand decision flags. Turning the left or right hand flag on, after the usual animation refresh,
/// force-unmounts everything on the body trigger when one exists and on that hand's trigger.
/// Turning a flag off only stores it.
/// </summary>
public class LeftHandDecisionType : BoolDecisionType
{
    public override void SetOn(bool e)
    {
        base.SetOn(e);
        if (e)
        {
            m_Parent.Run<CharacterScelet>(s =>
            {
                if (s.m_BodyTrigger != null)
                {
                    s.m_BodyTrigger.UnMountForcedAll();
                }
                s.m_LeftTrigger.UnMountForcedAll();
            });
        }
    }
}

public class RightHandDecisionType : BoolDecisionType
{
    public override void SetOn(bool e)
    {
        base.SetOn(e);
        if (e)
        {
            m_Parent.Run<CharacterScelet>(s =>
            {
                if (s.m_BodyTrigger != null)
                {
                    s.m_BodyTrigger.UnMountForcedAll();
                }
                s.m_RightTrigger.UnMountForcedAll();
            });
        }
    }
}
