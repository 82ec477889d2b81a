using UnityEngine;

/// <summary>
/// Moves the game camera over the floors of the world: each floor is a world rect, the camera shows one
/// floor at a time, pans sideways within it (dragged by the finger, with inertia, or pushed when a dragged
/// object nears the screen edges) and switches between floors.
/// </summary>
public class CameraControll : AdvancedMonoBehaviour
{
    public static CameraControll Instance;

    [SerializeField]
    protected Camera m_Camera;
    [SerializeField]
    protected Rect[] m_Floors = new Rect[0];
    [SerializeField]
    protected float m_EdgeViewportWidth = 0.1f;
    [SerializeField]
    protected float m_EdgeSpeed = 6f;
    [SerializeField]
    protected float m_FloorSwitchSpeed = 30f;
    [SerializeField]
    protected float m_InertionDamping = 5f;

    protected int m_CurrentFloor;
    protected bool m_Enabled = true;
    protected float m_Inertion;
    protected bool m_Switching;
    protected Vector3 m_SwitchTarget;

    protected void Awake()
    {
        InstanceStart(ref Instance);
        if (m_Camera == null)
            m_Camera = GetComponent<Camera>();
    }

    protected void OnDestroy()
    {
        InstanceStop(ref Instance);
    }

    protected void Update()
    {
        if (!m_Enabled)
            return;

        if (m_Switching)
        {
            Transform t = m_Camera.transform;
            t.position = Vector3.MoveTowards(t.position, m_SwitchTarget, m_FloorSwitchSpeed * Time.deltaTime);
            if (t.position == m_SwitchTarget)
                m_Switching = false;
        }
        else if (Mathf.Abs(m_Inertion) > 0.001f)
        {
            MoveCamera(m_Inertion * Time.deltaTime);
            m_Inertion = Mathf.MoveTowards(m_Inertion, 0f, m_InertionDamping * Mathf.Abs(m_Inertion) * Time.deltaTime);
        }
    }

    // -----------------------------------------------------------------------------------------------------------------
    #region camera

    public Camera GetCamera()
    {
        return m_Camera;
    }

    public void Enable()
    {
        m_Enabled = true;
    }

    public void Disable()
    {
        m_Enabled = false;
        m_Inertion = 0f;
    }

    public bool IsEnabled()
    {
        return m_Enabled;
    }

    /// <summary>
    /// Moves the camera sideways by dx world units, kept within the current floor.
    /// </summary>
    public void MoveCamera(float dx)
    {
        if (!m_Enabled || m_Camera == null)
            return;
        Vector3 p = m_Camera.transform.position;
        p.x = ClampX(m_CurrentFloor, p.x + dx);
        m_Camera.transform.position = p;
    }

    public void SetCameraInertion(float velocity)
    {
        m_Inertion = velocity;
    }

    public void StopCameraInertion()
    {
        m_Inertion = 0f;
    }

    /// <summary>
    /// Pushes the camera toward the side of the screen that a dragged object nears (viewport point).
    /// </summary>
    public void ProcessDragToEgdes(Vector3 viewport)
    {
        if (viewport.x < m_EdgeViewportWidth)
            MoveCamera(-m_EdgeSpeed * Time.deltaTime);
        else if (viewport.x > 1f - m_EdgeViewportWidth)
            MoveCamera(m_EdgeSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Whether the world point lies over the opened character selector panel (its bodies).
    /// </summary>
    public bool IsInSelectorArea(Vector3 worldPosition)
    {
        CharacterSelection selection = CharacterSelection.Instance;
        if (selection == null || !selection.IsOpened())
            return false;
        foreach (PhysicsBody b in selection.GetComponents<PhysicsBody>())
        {
            if (b.IsEnabled() && b.Collides(worldPosition))
                return true;
        }
        return false;
    }

    protected float HalfWidth()
    {
        return m_Camera.orthographicSize * m_Camera.aspect;
    }

    protected float ClampX(int floor, float x)
    {
        if (floor < 0 || floor >= m_Floors.Length)
            return x;
        Rect r = m_Floors[floor];
        float half = HalfWidth();
        if (r.width <= 2f * half)
            return r.center.x;
        return Mathf.Clamp(x, r.xMin + half, r.xMax - half);
    }

    #endregion

    // -----------------------------------------------------------------------------------------------------------------
    #region floors

    public int GetFloorCount()
    {
        return m_Floors.Length;
    }

    public Rect GetFloorRect(int floor)
    {
        return m_Floors[floor];
    }

    public int GetCurrentFloor()
    {
        return m_CurrentFloor;
    }

    public Rect GetCurrentFloorRect()
    {
        if (m_CurrentFloor < 0 || m_CurrentFloor >= m_Floors.Length)
            return new Rect();
        return m_Floors[m_CurrentFloor];
    }

    /// <summary>
    /// The floor whose rect holds the point, or the floor nearest to it in height.
    /// </summary>
    public int GetFloorByPosition(Vector3 position)
    {
        int best = 0;
        float bestDistance = float.MaxValue;
        for (int i = 0; i < m_Floors.Length; i++)
        {
            Rect r = m_Floors[i];
            if (r.Contains(position))
                return i;
            float d = Mathf.Abs(position.y - Mathf.Clamp(position.y, r.yMin, r.yMax));
            if (d < bestDistance)
            {
                bestDistance = d;
                best = i;
            }
        }
        return best;
    }

    public bool CanMoveToFloor(int floor)
    {
        return floor >= 0 && floor < m_Floors.Length;
    }

    /// <summary>
    /// Shows the floor, with the camera at x (clamped to the floor); instantly or by moving there.
    /// </summary>
    public void SwitchFloor(int floor, float x, bool instant)
    {
        if (!CanMoveToFloor(floor))
            return;

        m_CurrentFloor = floor;
        m_Inertion = 0f;

        Rect r = m_Floors[floor];
        Vector3 target = m_Camera.transform.position;
        target.x = ClampX(floor, x);
        target.y = r.center.y;

        if (FloorsManager.Instance != null)
            FloorsManager.Instance.EnableSingleFloor(floor);

        if (instant)
        {
            m_Switching = false;
            m_Camera.transform.position = target;
        }
        else
        {
            m_Switching = true;
            m_SwitchTarget = target;
        }
    }

    #endregion

    // -----------------------------------------------------------------------------------------------------------------
    #region static calls

    public static int CallGetCurrentFloor()
    {
        return Instance != null ? Instance.GetCurrentFloor() : 0;
    }

    public static void CallElevatorSwitchFloor(int floor, float x = 0f)
    {
        if (Instance != null)
            Instance.SwitchFloor(floor, x, false);
        RegisterManager.Instance.GetComponent<ElevatorsRegistrator>().MoveToFloor(floor, false);
    }

    public static int CallFloorCount()
    {
        return Instance != null ? Instance.GetFloorCount() : 0;
    }

    public static Rect CallGetFloorRect(int floor)
    {
        return Instance.GetFloorRect(floor);
    }

    public static bool CallCanMoveToFloor(int floor)
    {
        return Instance != null && Instance.CanMoveToFloor(floor);
    }

    public static Rect CallGetCurrentFloorRect()
    {
        return Instance != null ? Instance.GetCurrentFloorRect() : new Rect();
    }

    #endregion
}
