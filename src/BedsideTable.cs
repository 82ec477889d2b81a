/*
 * Toggles a drawer-like object open and closed on click, animating it with a UITweener. It enables
 * or disables the physics bodies of the listed components and of anything snapped into holders
 * inside them. Opening enables the bodies before the tween plays, while closing disables them only
 * when the tween finishes, and both rebuild the PhysicsPolygon afterwards. Only the open state is
 * saved.
 */
using System.Collections.Generic;
using UnityEngine;

public class BedsideTable : InteractableObject
{
    [SerializeField]
    protected List<GameObject> m_ComponentsToToggle = new List<GameObject>();

    [SerializeField]
    protected SoundType m_OpenSoundType;

    [SerializeField]
    protected SoundType m_CloseSoundType;

    [SerializeField]
    protected UITweener m_Tween;

    protected float m_Duration;
    protected bool m_Opened;

    protected override void Init()
    {
        // The designer-set duration is cached because SetVisual overwrites m_Tween.duration for
        // instant changes.
        m_Duration = m_Tween.duration;
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        m_Opened = !m_Opened;
        SetVisual(m_Opened, false);
        SoundManager.Instance.CreateAudio(m_Opened ? m_OpenSoundType.m_SoundEnum : m_CloseSoundType.m_SoundEnum, parent: this.transform);
    }

    protected void SetVisual(bool open, bool instant)
    {
        m_Tween.duration = instant ? 0.05f : m_Duration;

        // Branches on m_Opened rather than the open argument, so every caller sets m_Opened first.
        if (!m_Opened)
        {
            m_Tween.onFinished = () =>
            {
                EnableComponents(false);

                // The callback clears itself, so it runs once per play.
                m_Tween.onFinished = null;
                this.Run((PhysicsPolygon p) => p.ConvertPolygon());
            };
        }
        else
        {
            EnableComponents(true);

            m_Tween.onFinished = () =>
            {
                m_Tween.onFinished = null;
                this.Run((PhysicsPolygon p) => p.ConvertPolygon());
            };
        }
        
        m_Tween.Play(m_Opened);
    }

    protected void EnableComponents(bool value)
    {
        // Every call from this table uses the same per-instance key, so its enable and disable
        // requests name one source.
        var hash = GetHashCode().ToString();

        foreach (var cmp in m_ComponentsToToggle)
        {
            cmp.transform.StaticRunChilds((SnapperHolder s) =>
            {
                foreach (var snapper in s.GetSnapTransforms())
                {
                    snapper.StaticRunChilds((PhysicsBody b) =>
                    {
                        b.EnableBy(value, hash);
                    }, false);
                }
                
            }, false);

            cmp.transform.StaticRunChilds((PhysicsBody b) =>
            {
                b.EnableBy(value, hash);
            }, false);
        }
    }

    public override StateMicroSaveData GetState()
    {
        if (m_Opened)
        {
            return new StateMicroSaveData();
        }

        // Closed is the state ResetState leaves, so nothing is stored for it, and ApplyState
        // therefore always opens the table.
        return null;
    }

    public override void ResetState()
    {
        base.ResetState();

        m_Opened = false;
        SetVisual(false, true);
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        m_Opened = true;
        SetVisual(true, true);
    }
}
