/*
 * Drives the machine that re-forms a snapped diamond into the selected shape. Pressing the machine
 * button takes the doors out of their on state, plays a bubbling sound and starts a coroutine that
 * waits 0.4 s and then plays the change animation. The animation's "Change" key frame rebuilds the
 * diamond with the current shape, and its "Effect" key frame starts the child achievement markers.
 * m_InProcess blocks new starts, and the door and form buttons read it to ignore input meanwhile.
 * If the object is disabled or saved mid-process, ResetProcess applies the shape change at once.
 */
using System.Collections;
using UnityEngine;

public class DiamondShapeChanger : DiamondSnapperHolder
{
    [SerializeField]
    protected Transform m_ShapeIconParent;
    [SerializeField]
    protected DiamondShapeChangerDoor m_Doors;
    [SerializeField]
    protected Animation m_Animation;
    [SerializeField]
    protected SoundType m_Sound;
    [SerializeField]
    protected Transform m_Button;

    /// <summary>
    /// Index of the shown shape icon, kept in 0..childCount-1 by SetShapeType; the diamond receives
    /// this value plus one.
    /// </summary>
    private int m_ShapeType;

    /// <summary>
    /// Set from StartDiamondChange until the change animation stops playing; while set, pressing
    /// the machine does not start another change.
    /// </summary>
    private bool m_InProcess;

    private const string m_ChangerIdle = "ChangeIdle";
    private const string m_ChangerProcess = "ChangeProcess";

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0, false, transform, true, null);
        // Press feedback and sound happen even while busy; ActionUp restores the scale.
        m_Button.localScale = new Vector3(0.85f, 0.85f, 1.0f);
        if (m_InProcess)
        {
            return;
        }
        if (CanChangeDiamond())
        {
            StartDiamondChange();
        }
    }    

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        m_Button.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    public void SetShapeType(int type)
    {
        int childCount = m_ShapeIconParent.childCount;
        // Slide direction comes from comparing the old and requested values before wrapping, and
        // adding childCount before the modulo lets -1 wrap to the last icon. Example with 4 icons:
        // current 0, requested -1 gives (-1+4)%4 = 3, and since 0 > -1 the current icon slides to
        // -0.5 while icon 3 enters from +0.5.
        HideCurrentIcon(m_ShapeType > type, (m_ShapeType + childCount) % childCount);
        ShowNextIcon(m_ShapeType > type, (type + childCount) % childCount);
        m_ShapeType = (type + childCount) % childCount;
    }

    public int GetShapeType()
    {
        return m_ShapeType;
    }

    public bool IsInProcess()
    {
        return m_InProcess;
    }

    protected override bool CanSnapOnlyObjectTest(Snapper snapper)
    {
        // Adds a door rule on top of the base diamond-only check: objects can be placed only while
        // the doors are in the on state.
        return m_Doors.IsOn() && base.CanSnapOnlyObjectTest(snapper);
    }

    private void StartDiamondChange()
    {
        if (!CanChangeDiamond())
        {
            return;
        }
        m_InProcess = true;
        // Moving the doors out of the on state also stops further snapping through
        // CanSnapOnlyObjectTest while the change runs.
        if (m_Doors.IsOn())
        {
            m_Doors.ToggleOn();
            SoundManager.Instance.CreateAudio(m_Doors.IsOn() ? MountainSounds.Floor1.DiamondMachineClose : MountainSounds.Floor1.DiamondMachineOpen,
                0.0f, false, transform);
        }
        SoundManager.Instance.CreateAudio(MountainSounds.Floor1.LabBubbles,
            0.0f, false, transform);
        StartCoroutine(DiamondChangeProcess());
    }

    private IEnumerator DiamondChangeProcess()
    {
        yield return new WaitForSeconds(0.4f);
        m_Animation.Play(m_ChangerProcess);
        // Polls each frame until the animation finishes; the key frames arriving meanwhile do the
        // actual diamond change.
        while (m_Animation.isPlaying)
        {
            yield return null;
        }

        m_InProcess = false;
    }

    public override void AnimationKeyFrame(string key)
    {
        base.AnimationKeyFrame(key);
        if (key == "Change")
        {
            // The rebuild keeps the diamond's current color, and shape types are one-based, so
            // icon 0 becomes shape 1.
            SafeRun(() =>
            {
                Diamond diamond = GetAnySnappedSnapper().GetComponent<Diamond>();
                diamond.CreateDiamond(m_ShapeType + 1, diamond.GetColor());
            }
            );
        }
        if (key == "Effect")
        {
            this.RunChildsObjectScope<AchievementMarker>(marker =>
            {
                marker.StartAchievement(AchievementType.SimpleAchievement, 0.5f);
            });
        }
    }    

    /// <summary>
    /// Requires a snapped object that carries a Diamond component; a null snapper means the holder
    /// is empty.
    /// </summary>
    private bool CanChangeDiamond()
    {
        if (GetAnySnappedSnapper() == null)
        {
            return false;
        }

        if (GetAnySnappedSnapper().GetComponent<Diamond>() == null)
        {
            return false;
        }
        return true;
    }

    private void HideCurrentIcon(bool toRight, int shapeType)
    {
        GameObject go = m_ShapeIconParent.GetChild(shapeType).gameObject;
        TweenLocalPosition.Begin(go, 0.5f, go.transform.localPosition, toRight ? new Vector3(-0.5f, 0, 0) : new Vector3(0.5f, 0, 0), null, UITweener.Method.EaseInOut);
    }

    private void ShowNextIcon(bool fromRight, int shapeType)
    {
        TweenLocalPosition.Begin(m_ShapeIconParent.GetChild(shapeType).gameObject, 0.5f, fromRight ? new Vector3(0.5f, 0, 0) : new Vector3(-0.5f, 0, 0), Vector3.zero, null, UITweener.Method.EaseInOut);
    }

    private void ResetProcess()
    {
        if (m_InProcess)
        {
            // Stops the pending wait or polling, then applies the shape directly, so an
            // interrupted run still ends with the changed diamond; a diamond must still be snapped
            // here.
            StopAllCoroutines();
            Diamond diamond = GetAnySnappedSnapper().GetComponent<Diamond>();
            diamond.CreateDiamond(m_ShapeType + 1, diamond.GetColor());
            m_InProcess = false;
        }
    }

    public override void PreSave()
    {
        base.PreSave();
        ResetProcess();
        // Returning to idle means the saved state does not capture the machine mid-animation.
        m_Animation.Play(m_ChangerIdle);
    }

    private void OnDisable()
    {
        ResetProcess();
    }

    private void OnEnable()
    {
        m_Animation.Play(m_ChangerIdle);
    }
}
