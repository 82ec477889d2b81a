/*
 * A singleton that controls the floor navigation buttons and the selection panel. Refresh asks
 * CameraControll whether the floors above and below can be reached, then shows or hides the up and
 * down buttons and enables or disables their physics bodies to match. SetSelectionOpen moves the
 * selection panel and both button groups together between y 0 and y 2.3, either with a 0.5 s tween
 * or at once. PostLoad closes them at once.
 */
using UnityEngine;

public class GameButtonsAnimator : InteractableObject
{
    public static GameButtonsAnimator Instance;

    [SerializeField]
    protected Transform m_Selection;
    [SerializeField]
    protected Transform m_Up;
    [SerializeField]
    protected Transform m_Down;
    [SerializeField]
    protected PhysicsBody m_UpPB;
    [SerializeField]
    protected PhysicsBody m_DownPB;

    protected override void Awake()
    {
        this.InstanceStart(ref Instance);
    }

    protected override void OnDestroy()
    {
        this.InstanceStop(ref Instance);
    }

    public void SetUpDownVisible(bool up, bool down)
    {
        foreach(Transform child in m_Up.GetChildTransforms())
        {
            child.gameObject.SetActive(up);
        }

        foreach(Transform child in m_Down.GetChildTransforms())
        {
            child.gameObject.SetActive(down);
        }

        // While the down button is visible, the up button's children sit 2.5 higher; otherwise
        // they sit at their parent's origin.
        foreach(Transform child in m_Up.GetChildTransforms())
        {
            child.localPosition = new Vector3(0.0f, down ? 2.5f : 0.0f, 0.0f);
        }
        
        // Both bodies use this object's hash code string as the EnableBy key, then Refresh to
        // apply the change.
        m_UpPB.EnableBy(up, this.GetHashCode().ToString());
        m_DownPB.EnableBy(down, this.GetHashCode().ToString());

        m_UpPB.Refresh();
        m_DownPB.Refresh();
    }

    public void SetSelectionOpen(bool o, bool silent)
    {
        if(silent)
        {
            // A running tween is stopped before the position is set, so it cannot keep moving the
            // object afterwards.
            TweenAdaptive.Begin(m_Selection).Stop();
            m_Selection.localPosition = new Vector3(0.0f, o ? 2.3f : 0.0f, 0.0f);

            TweenAdaptive.Begin(m_Up).Stop();
            m_Up.localPosition = new Vector3(0.0f, o ? 2.3f : 0.0f, 0.0f);

            TweenAdaptive.Begin(m_Down).Stop();
            m_Down.localPosition = new Vector3(0.0f, o ? 2.3f : 0.0f, 0.0f);
            return;
        }

        // All three transforms tween to the same height over 0.5 s, so they move as one.
        TweenAdaptive.Begin(m_Selection).Stop().LocalPosition(new Vector3(0.0f, o ? 2.3f : 0.0f, 0.0f), 0.5f).Go();
        TweenAdaptive.Begin(m_Up).Stop().LocalPosition(new Vector3(0.0f, o ? 2.3f : 0.0f, 0.0f), 0.5f).Go();
        TweenAdaptive.Begin(m_Down).Stop().LocalPosition(new Vector3(0.0f, o ? 2.3f : 0.0f, 0.0f), 0.5f).Go();
    }

    public void Refresh()
    {
        // Called by the floor buttons after a switch, so it reads the floor that was just set.
        int floorIndex = CameraControll.Instance.GetCurrentFloor();

        bool up = CameraControll.Instance.CanMoveToFloor(floorIndex + 1);
        bool down = CameraControll.Instance.CanMoveToFloor(floorIndex - 1);

        SetUpDownVisible(up, down);
    }

    public override void PostLoad()
    {
        base.PostLoad();
        // The silent mode snaps everything closed without starting tweens.
        SetSelectionOpen(false, true);
    }
}
