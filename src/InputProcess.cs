/*
 * Turns touches into world-space input for finger ids 0 to 9. Each frame while input is enabled,
 * touch phases are mapped to MouseDown, MouseHold and MouseUp, using the ray origin under the
 * finger. MouseDown checks clickable physics bodies at that point in z order and offers each one
 * to ForceObjectDown. That method builds a placement model from the object's behaviour model and
 * stores it in the finger's slot; if nothing accepts, the press goes to camera dragging. Holds and
 * releases are forwarded to the stored model and to the drag handler, and ForceAllUp ends all
 * models at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputProcess : AdvancedMonoBehaviour
{
    public static InputProcess Instance;
    /// <summary>
    /// One slot per finger id from 0 to 9, indexed by the finger id.
    /// </summary>
    protected PlacementModelBase[] m_PlacementModels = new PlacementModelBase[10];
    protected bool m_InputsEnabled = true;
    protected CameraDragInputs m_Drag = new CameraDragInputs();
    protected Dictionary<int, Vector2> m_TouchPositions = new Dictionary<int, Vector2>();
    protected HashSet<int> m_Touch = new HashSet<int>();

    public void EnableInputs(bool value)
    {
        // Active models are finalized before input is switched off, so no drag stays attached
        // while disabled.
        if (!value)
            ForceAllUp();
        m_InputsEnabled = value;
    }

    public void Awake()
    {
        InstanceStart(ref Instance);
    }
    protected void OnDestroy()
    {
        InstanceStop(ref Instance);
    }

    void Update()
    {
        if (!m_InputsEnabled)
            return;

        CaptureMouseStates();

        m_Drag.Process();
    }

    private void CaptureMouseStates()
    {
        if (CameraControll.Instance != null)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                // Finger ids of 10 and above have no slot in m_PlacementModels and are ignored.
                if (t.fingerId >= 10)
                    continue;
                if (t.phase == TouchPhase.Began)
                {
                    m_Touch.Add(t.fingerId);
                    MouseDown(t.fingerId, CameraControll.Instance.GetCamera().ScreenPointToRay(t.position).origin);
                    CameraControll.Instance.StopCameraInertion();
                }
                else if (t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved)
                {
                    MouseHold(t.fingerId, CameraControll.Instance.GetCamera().ScreenPointToRay(t.position).origin);
                }
                else if (t.phase == TouchPhase.Ended)
                {
                    m_Touch.Remove(t.fingerId);
                    MouseUp(t.fingerId, CameraControll.Instance.GetCamera().ScreenPointToRay(t.position).origin);
                }
                else if (t.phase == TouchPhase.Canceled)
                {
                    // A cancelled touch is released the same way as one that ended.
                    m_Touch.Remove(t.fingerId);
                    MouseUp(t.fingerId, CameraControll.Instance.GetCamera().ScreenPointToRay(t.position).origin);
                }
            }
        }
    }
    public void MouseDown(int index, Vector3 worldPos)
    {
        // Releasing first ends any model still held in this slot before the new press is stored.
        MouseUp(index, worldPos);
        m_TouchPositions[index] = worldPos;

        PhysicsButtons.Instance.RefreshButtons();

        // Each ray is bracketed by a temporary simulation zone at the point, first for clickable
        // bodies and then for blocking bodies.
        PhysicsSimulationZone zone = PhysicsBroadphase.Instance.AddSimulationZone(new PhysicsSimulationZone(worldPos, 3, PhysicsBodyType.Click));
        List<PhysicsBody> bodies = PhysicsBroadphase.Instance.Ray(worldPos, PhysicsBodyType.Click);
        PhysicsBroadphase.Instance.RemoveSimulationZone(zone);
        zone = PhysicsBroadphase.Instance.AddSimulationZone(new PhysicsSimulationZone(worldPos, 3, PhysicsBodyType.InteractionBlock));
        bodies.AddRange(PhysicsBroadphase.Instance.Ray(worldPos, PhysicsBodyType.InteractionBlock).ToArray());
        PhysicsBroadphase.Instance.RemoveSimulationZone(zone);
        // Sorted by ascending world z, so bodies with lower z are tried first.
        bodies.Sort(delegate (PhysicsBody e1, PhysicsBody e2)
        {
            return e1.transform.position.z.CompareTo(e2.transform.position.z);
        });

        foreach (var b in bodies)
        {
            // A blocking body ends the search, so bodies sorted after it cannot take the press,
            // and it falls through to camera dragging.
            if (b.GetBodyType() == PhysicsBodyType.InteractionBlock)
                break;
            GameObject root = b.GetRoot();
            if (ForceObjectDown(root, worldPos, index, false))
            {
                return;
            }
        }

        m_Drag.ButtonDown(index, worldPos);
    }

    //  Called to attempt to register a pass in button behavior for specified object which returns true 
    //  if behavior is registered and false otherwise. 
    public bool ForceObjectDown(GameObject obj, Vector3 worldPos, int index, bool single)
    {
        MouseUp(index, worldPos);
        m_TouchPositions[index] = worldPos;

        BehaviourModelBase bh = obj.GetComponent<BehaviourModelBase>();
        if (bh == null && obj.GetComponent<InteractableObject>() != null)
        {
            // An interactable object with no behaviour model is given a
            // StandardPassInputBehaviourModel, so it can still receive input.
            bh = obj.AddComponent<StandardPassInputBehaviourModel>();
        }

        if (bh != null)
        {
            // Defaults used when no DynamicObject is found: zero offset, a locked pick position
            // and a drag speed of 30.
            Vector2 offset = Vector2.zero;
            bool centrise = true;
            float dragSpeed = 30;
            bh.Run<DynamicObject>(d =>
            {
                offset = d.GetPickOffset();
                centrise = d.MustLockPickPosition();
                dragSpeed = d.GetDragSpeed();
            });

            PlacementModelBase p = bh.CreatePlacementModel("InputDown", "Input" + index, new DraggingPlaceModelParams(index, offset, centrise, dragSpeed));
            // A model that is already destructed when created is not kept, and the press falls
            // through to camera dragging.
            if (p != null && !p.IsDestructed())
            {
                m_PlacementModels[index] = p;
                p.InputActionDown(worldPos, index);
                // Some models pass the press on, so the camera drag runs alongside the object.
                if (p.ByPassToCamera())
                {
                    m_Drag.ButtonDown(index, worldPos);
                }
                return true;
            }
        }
        m_Drag.ButtonDown(index, worldPos);
        return false;
    }

    public bool MouseUp(int index, Vector3 worldPos)
    {
        // Only a live model receives the release, and it is then cleared from the slot.
        if (m_PlacementModels[index] != null && !m_PlacementModels[index].IsDestructed())
        {
            m_PlacementModels[index].InputActionUp(worldPos);
            m_PlacementModels[index] = null;
        }
        m_Drag.ButtonUp(index);
        return false;
    }

    public bool MouseHold(int index, Vector3 worldPos)
    {
        // The drag handler gets every hold, even when a model also consumes it.
        m_Drag.ButtonHold(index, worldPos);

        if (m_PlacementModels[index] != null && !m_PlacementModels[index].IsDestructed())
        {
            m_PlacementModels[index].InputActionStay(worldPos);
            return true;
        }
        return false;
    }
    public void ForceAllUp()
    {
        for (int i = 0; i < m_PlacementModels.Length; i++)
        {
            if (m_PlacementModels[i] != null && !m_PlacementModels[i].IsDestructed())
            {
                // Models are ended through InstantFinalization, which needs no release position,
                // rather than through InputActionUp.
                m_PlacementModels[i].InstantFinalization();
                m_PlacementModels[i] = null;
            }
        }
        m_Drag.AllUp();
    }
    protected void OnEnable()
    {
        // Clearing the set means touches that were in progress before the component was re-enabled
        // are not counted.
        m_Touch.Clear();
    }

    public PlacementModelBase[] GetPLacementModels()
    {
        return m_PlacementModels;
    }

    public int GetTouchCount()
    {
        return m_Touch.Count;
    }
}
