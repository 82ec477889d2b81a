using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A character that starts in the selection bar and is moved to the game when dragged out of it;
/// it keeps the instruments it dances to.
/// </summary>
public class CharacterInGUI : CharacterBase
{
    protected bool m_MovedToGame;
    protected List<InstrumentAM> m_Instruments = new List<InstrumentAM>();

    protected bool m_InGUI
    {
        get { return IsInGui(); }
    }

    public override void MoveCharacterToGame()
    {
        MoveCharacterToGame(transform.position);
    }

    protected virtual void MoveCharacterToGame(Vector3 mousePosition)
    {
        m_MovedToGame = true;
        base.MoveCharacterToGame();
    }

    public override void MoveCharacterToGui()
    {
        m_MovedToGame = false;
        base.MoveCharacterToGui();
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        base.ActionStay(mousePosition);
        OnActionStayReceived();
    }

    public virtual void OnActionStayReceived()
    {
    }

    public virtual void SetDance(InstrumentAM instrument, bool value)
    {
        if (value)
        {
            if (!m_Instruments.Contains(instrument))
                m_Instruments.Add(instrument);
        }
        else
        {
            m_Instruments.Remove(instrument);
        }
    }

    public virtual void EnableStaticIdle(bool value)
    {
    }

    public override void ResetState()
    {
        base.ResetState();
        m_MovedToGame = false;
        m_Instruments.Clear();
    }
}
