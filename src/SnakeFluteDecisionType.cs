/// <summary>
/// Snake flute flag. After the base animation refresh it re-applies the central flag if that flag
/// is already on, refreshes the action animation, and registers or unregisters the character with
/// SnakeFluteLogic to match the flag. ResetState clears the flag and unregisters the character.
/// </summary>
public class SnakeFluteDecisionType : BoolDecisionType
{
    public override void SetOn(bool e)
    {
        base.SetOn(e);

        CentralBehaviourDecisionTypeBase central = m_Parent.Get<CentralBehaviourDecisionTypeBase>();
        // Calling SetOn(true) on an already-on central type reruns its band registration without
        // changing its state.
        if (central.IsOn())
        {
            central.SetOn(true);
        }

        m_Parent.Run<BehaviourModelBase>(b =>
        {
            if (b.GetCurModel() != null)
            {
                b.GetCurModel().RefreshActionAnimation();
            }
        });

        CharacterBase character = m_Parent.GetComponent<CharacterBase>();
        if (e)
        {
            RegisterManager.Instance.GetComponent<SnakeFluteLogic>().Register(character);
        }
        else
        {
            RegisterManager.Instance.GetComponent<SnakeFluteLogic>().Unregister(character);
        }
    }

    public override void ResetState()
    {
        base.ResetState();

        CharacterBase character = m_Parent.GetComponent<CharacterBase>();
        // Unregisters even when the flute flag was already off.
        RegisterManager.Instance.GetComponent<SnakeFluteLogic>().Unregister(character);
    }
}
