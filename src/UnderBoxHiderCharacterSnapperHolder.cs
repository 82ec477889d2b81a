/*
 * A hiding holder that registers itself under m_ObjectKey on init and saves only its m_Stand flag.
 * ApplyState only stores the flag; PostLoad then applies it through SetStand with true as the
 * second argument.
 */
using UnityEngine;

public class UnderBoxHiderCharacterSnapperHolder : HiddenBushSnapperHolderAnimation
{
    [SerializeField] protected string m_ObjectKey;

    protected override void Init()
    {
        base.Init();
        // Registers after base.Init, so lookups by this key reach this holder.
        RegisterManager.Instance.GetComponent<SpecificKeyRegistrator>().Register(m_ObjectKey, this);
    }

    public override StateMicroSaveData GetState()
    {
        return new BoolMicroSaveData() { ValueB = m_Stand };
    }
    public override void ApplyState(StateMicroSaveData data)
    {
        var trueData = (BoolMicroSaveData)data;
        m_Stand = trueData.ValueB;
    }
    public override void PostLoad()
    {
        base.PostLoad();
        SetStand(m_Stand, true);
    }
}
