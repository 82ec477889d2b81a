/*
 * Moves an elevator platform vertically between per-floor heights. A move either snaps at once or
 * slides after a short delay, with sound. During and after each move, it refreshes the placements,
 * colliders, physics bodies and decisions of objects under it. MoveToFloor starts every move.
 * Tween drives the animated case, calling PositionChanged each frame and PositioningFinished at
 * the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;

public class Elevator : InteractableObject
{
    [SerializeField]
    protected int m_Floor;

    /// <summary>
    /// Local y for each floor, indexed by floor number. A value below -500 marks a floor the
    /// elevator will not go to.
    /// </summary>
    [SerializeField]
    protected List<float> m_ElevatorFloorPosition = new List<float>();

    [SerializeField]
    protected Transform m_Transform;
    [SerializeField]
    protected Transform m_ElevatorCollider;

    [SerializeField]
    protected SoundType m_LoopSound;
    [SerializeField]
    protected SoundType m_EndSound;
    [SerializeField]
    protected SoundType m_StartSound;

    protected AudioElement m_Audio;

    /// <summary>
    /// Each enable snaps silently to the stored floor.
    /// </summary>
    protected void OnEnable()
    {
        MoveToFloor(m_Floor, true);
    }

    protected override void Init()
    {
        base.Init();
        RegisterManager.Instance.GetComponent<ElevatorsRegistrator>().Register(this);
        // The loop sound follows m_Transform and is paused or unpaused around moves.
        m_Audio = SoundManager.Instance.CreateAudioLoop(m_LoopSound, m_Transform, true, new Volume(0.6f));
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        RegisterManager.Instance?.GetComponent<ElevatorsRegistrator>()?.Unregister(this);
    }

    /// <summary>
    /// Tracks the last position written, so a new tween starts from where the previous move
    /// stopped.
    /// </summary>
    protected Vector3 m_Position;
    protected Vector3 m_PositionTarget;
    public void MoveToFloor(int floor, bool silent)
    {
        if (m_ElevatorFloorPosition[floor] < -500)
            return;
        // Stopping coroutines cancels any slide in progress before the new move begins.
        StopAllCoroutines();
        if (silent)
        {
            Vector3 tmp = m_Transform.localPosition;
            m_Position = m_PositionTarget = new Vector3(tmp.x, m_ElevatorFloorPosition[floor], tmp.z);
            m_Transform.localPosition = m_Position;
            PositionChanged();
            PositioningFinished(floor, true);
        }
        else if (m_Floor != floor)
        {
            Vector3 tmp = m_Transform.localPosition;
            m_PositionTarget = new Vector3(tmp.x, m_ElevatorFloorPosition[floor], tmp.z);
            StartCoroutine(Tween(floor));
        }
        // The floor is recorded at once, before a slide has finished.
        m_Floor = floor;
    }

    protected IEnumerator Tween(int floor)
    {
        // Moves at 4 units per second after a 0.7 s pause. An 8-unit climb takes about 2.7 s in
        // total.
        yield return new WaitForSeconds(0.7f);
        m_Audio.Pause(false);
        while (true)
        {
            m_Position = Vector3.MoveTowards(m_Position, m_PositionTarget, 4 * Time.deltaTime);
            m_Transform.localPosition = m_Position;
            PositionChanged();
            if (Vector3.Distance(m_Position, m_PositionTarget) < 0.0001f)
            {
                PositioningFinished(floor, false);
                break;
            }
            yield return null;
        }
    }

    private void PositioningFinished(int nextFloor, bool silent)
    {
        m_Audio?.Pause(true);
        if (!silent)
        {
            SoundManager.Instance.CreateAudio(m_EndSound, 0, false, m_Transform);
            float width = 6.2f;
            // The rock shard effect sits at x 6.2, at the top edge of the camera's current floor
            // rect, with z 15.
            Vector3 pos = new Vector3(width, CameraControll.Instance.GetCurrentFloorRect().y + CameraControll.Instance.GetCurrentFloorRect().height, 15);
            ParticleManager.CreateEffect(ParticleType.RockShardsLine, pos, 3);
        }

        var cols = m_ElevatorCollider.GetComponents<Collider2D>();
        foreach (var c in cols)
        {
            Behaviour b = c;
            b.enabled = false;
            b.enabled = true;
        }

        var pbs = m_Transform.GetComponentsInChildren<PhysicsBody>();
        foreach (var pb in pbs)
        {
            pb.Refresh();
        }


        var s = GetComponentsInChildren<BehaviourDecisionBase>();
        foreach (var b in s)
        {
            var o = b.Get<InstrumentDecisionType>();
            if (o != null)
                o.RefreshIfItsOn();
        }
    }

    protected void PositionChanged()
    {
        // Children placed by StandardIdlePlacementModel or StaticPosition are recomputed from
        // their local positions on every step of the move.
        RunChilds<BehaviourModelBase>((b) =>
        {
            PlacementModelBase p = b.GetCurModel();
            if (p is StandardIdlePlacementModel)
                ((StandardIdlePlacementModel)p).RefreshByLocalPosition();
        });
        RunChilds<StaticPosition>((b) => { b.RefreshByLocalPosition(); });
    }
}
