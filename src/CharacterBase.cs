/*
 * Tracks whether a draggable character is in the selection panel, using m_InGui. While the
 * character is held, it moves between the panel and the play area as the pointer crosses the
 * selector area. Every transfer goes through the CharacterSelection singleton. Turning off
 * m_AutoGuiGameChange stops this switching and sends every stay event to the selection panel.
 */
using UnityEngine;

public class CharacterBase : InteractableObjectWithParameters
{
    public enum ComponentType
    {
        Animator = 1,
        EmotionPlayer = 20
    }

    protected bool m_InGui;
    protected bool m_AutoGuiGameChange = true;

    public CharacterEmotionsBase m_Emotions;
    protected GameObject m_WetEffect;
    protected Animator m_Animator { get { return Get<Animator>((int)ComponentType.Animator); } }

    protected override void Init()
    {
        base.Init();
        if (m_Emotions == null)
            m_Emotions = new CharacterEmotionsBase(this);
    }

    public override void InitComponents()
    {
        base.InitComponents();
        m_Components[(int)ComponentType.Animator] = GetComponentInChildren<Animator>();
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void CreateWetnessEffect()
    {
    }

    public CharacterSize GetCharacterSizeType()
    {
        // Not virtual, so it reports Normal for every subclass.
        return CharacterSize.Normal;
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        base.ActionStay(mousePosition);

        var inSelector = CameraControll.Instance.IsInSelectorArea(mousePosition);

        // If it is in the panel and the pointer leaves the selector, it moves to the game. If it
        // is in the game and the pointer enters the selector, it moves to the panel. If it is in
        // the game and stays outside, nothing happens.
        if (m_AutoGuiGameChange)
        {
            if (m_InGui)
            {
                if (inSelector)
                {
                    CharacterSelection.Instance.ActionStay(mousePosition);
                }
                else
                {
                    MoveCharacterToGame();
                }
            }
            else
            {
                if (inSelector)
                {
                    MoveCharacterToGui();
                }
            }
        }
        else
        {
            CharacterSelection.Instance.ActionStay(mousePosition);
        }
    }

    public virtual void MoveCharacterToGame()
    {
        // The flag is cleared before the selection call, so IsInGui already reports false during
        // that call.
        m_InGui = false;
        CharacterSelection.Instance.MoveCharactersToGame(this, transform.position);
    }

    public virtual void MoveCharacterToGui()
    {
        m_InGui = true;
        CharacterSelection.Instance.MoveCharacterToGui(this);
    }

    public bool IsInGui()
    {
        return m_InGui;
    }

    public void SetInGui(bool i)
    {
        m_InGui = i;
    }

    public DataCharacterBase Parameters()
    {
        return GetConvertedParameters<DataCharacterBase>();
    }

    public override void ResetState()
    {
        base.ResetState();
        m_InGui = false;
    }

    public void SetAutoGuiGameMoving(bool e)
    {
        m_AutoGuiGameChange = e;
    }
}
