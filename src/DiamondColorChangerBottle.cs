/*
 * A bottle that, when pressed, asks its linked changer to switch to this bottle's colors and plays
 * its flow clip. It does so only while the changer is not in progress, so presses during a change
 * are ignored. Enabling the bottle returns it to its idle clip.
 */
using UnityEngine;

public class DiamondColorChangerBottle : InteractableObject
{
    [SerializeField] protected DiamondColorChanger m_Changer;
    [SerializeField] protected Color m_FrontColor, m_BackColor;
    [SerializeField] protected Animation m_Animation;
    [SerializeField] protected Diamond.DiamondColors m_ColorType;

    const string m_IdleAnimation = "WaterFlowIdle";
    const string m_FlowAnimation = "WaterFlowStart";

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        if (!m_Changer.IsInProgress())
        {
            m_Changer.ChangeColor(m_FrontColor, m_BackColor, m_ColorType);
            m_Animation.Play(m_FlowAnimation);
        }
    }

    private void OnEnable()
    {
        m_Animation.Play(m_IdleAnimation);
    }
}
