/*
 * Drawer that slides between its start local position and m_OpenPosition on each tap, playing an
 * open or close clip. ToggleDrawer sets up a TweenLocalPosition and restarts it. The HoldParent
 * child is shown as soon as opening starts and hidden only once closing finishes.
 */
using UnityEngine;

public class Drawer : InteractableObject
{
    public AudioClip m_OpenSound;
    public AudioClip m_CloseSound;
    AudioSource m_Source;
    [HideInInspector]public bool m_IsOpened;
    public Vector3 m_OpenPosition;
    Vector3 m_StartPosition;
    TweenLocalPosition m_DrawerTween;

    public override void Start()
    {
        base.Start();
        m_DrawerTween = GetComponent<TweenLocalPosition>();
        // The position at start-up is treated as the closed position.
        m_StartPosition = transform.localPosition;
        m_Source = GetComponent<AudioSource>();
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        m_IsOpened = !m_IsOpened;
        ToggleDrawer(m_IsOpened);
        base.ActionDown(mousePosition, index);
        m_Source.clip = m_IsOpened ? m_OpenSound : m_CloseSound;
        m_Source.Play();
    }

    void ToggleDrawer(bool open)
    {
        // The tween runs from the end the drawer is at to the other end.
        m_DrawerTween.m_From = open ? m_StartPosition: m_OpenPosition;
        m_DrawerTween.m_To = open ? m_OpenPosition : m_StartPosition;
        if(!open)
        {
            // Hiding on finish keeps held items visible while the drawer slides shut. The callback
            // clears itself, so it fires once.
            m_DrawerTween.onFinished = () =>
            {
                transform.Find("HoldParent").gameObject.SetActive(false);
                m_DrawerTween.onFinished = null;
            };
        }
        else
        {
            // Drops a close callback still pending from an interrupted close, which would
            // otherwise hide HoldParent after reopening.
            m_DrawerTween.onFinished = null;
            transform.Find("HoldParent").gameObject.SetActive(true);
        }
        // Reset and re-enable start the tween again with the new endpoints.
        m_DrawerTween.Reset();
        m_DrawerTween.enabled = true;
    }
}
