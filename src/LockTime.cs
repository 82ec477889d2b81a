/*
 * Shows a countdown as mm:ss on a block that slides into view while time remains and slides away
 * at zero.
 */
using UnityEngine;

public class LockTime : AdvancedMonoBehaviour
{
    [SerializeField]
    protected TextMesh m_TextMesh;
    [SerializeField]
    protected Transform m_Block;

    protected bool m_Enabled = false;
    protected int m_LastSeconds;

    public override void Start()
    {
        Enable(false, true);
    }

    public virtual void SetTime(float time)
    {
        // Show and hide run only when visibility changes, so calling this every frame doesn't
        // restart the slide.
        bool l_Enabled = time > 0;
        if (m_Enabled != l_Enabled)
        {
            Enable(l_Enabled, false);
            m_Enabled = l_Enabled;
        }
        if (time < 0)
        {
            time = 0;
        }
        // Adding 0.75 before truncating rounds fractions of a quarter second or more upward: 59.3
        // becomes 60 and shows "01:00", while 0.2 shows "00:00". The text is rebuilt only when the
        // whole-second value changes.
        int l_Time = (int)(time + 0.75f);
        if (l_Time != m_LastSeconds)
        {
            m_LastSeconds = l_Time;
            int l_Minutes = l_Time/60;
            l_Time %= 60;
            m_TextMesh.text = l_Minutes.ToString("00") + ":" + l_Time.ToString("00");
        }
    }

    public void Enable(bool e, bool silent)
    {
        // Shown rests at y 0 and hidden at y 0.45 in local space.
        Vector3 l_To = new Vector3(0, e ? 0 : 0.45f, 0);
        if (silent)
        {
            m_Block.localPosition = l_To;
            gameObject.SetActive(e);
        }
        else
        {
            // When showing, the object is activated first so the slide is visible. When hiding, it
            // is deactivated only after the 0.4 second tween finishes.
            if(e)
            {
                gameObject.SetActive(e);
            }
            TweenAdaptive.Begin(m_Block).Stop().LocalPosition(l_To, 0.4f).FinishMethod(() =>
            {
                gameObject.SetActive(e);
            }).Go();
        }
    }
}
