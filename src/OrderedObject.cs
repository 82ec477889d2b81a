/*
 * Gives scene objects a z depth from their position within the current floor's rectangle and a
 * ZLayer. The position is first clamped so the collider stays inside the floor bounds, then
 * shifted by the ObjectBottom offset to find where the object's base lies. Objects further right
 * and higher get a larger z, and each layer step shifts z by 5. The floor index can be cached in
 * m_PFloor and is shared across all OrderedObject components on the GameObject.
 */
using UnityEngine;
using System.Linq;
using System;

public enum ZLayer {
    BgBg = -10,
    Bg = -5,
    NPCs_BG = -4,
    ShopReferences = -3,
    Behind = -2,
    Idle = 0,
    Front = 3,
    Elevator = 6,
    Jam = 38,
    Babette = 40,
    Part = 45,
    ElevatorButton = 48,
    FG = 55,
    FloatingObject = 80,
    PartCellFG = 90,
    Door = 95
}

public class OrderedObject : MonoBehaviour {

    public DataObject m_ParameterObject;

    public DataObject m_Parameters {
        get { return m_ParameterObject; }
    }

    protected Vector3[] m_Corners = new Vector3[2];

    [HideInInspector]
    public int m_PFloor = -1;
    /// <summary>
    /// m_PFloor of -1 means no floor is cached, so the getter searches the floor rectangles each
    /// time; the setter writes the value to every OrderedObject on the GameObject.
    /// </summary>
    public virtual int m_Floor
    {
        get {
            if(m_PFloor != -1)
                return m_PFloor;

            return GetFloor(transform.position);
        }

        set {
            OrderedObject[] objs = gameObject.GetComponents<OrderedObject>();
            for(int i = 0; i < objs.Length; i++)
            {
                objs[i].m_PFloor = value;
            }
            m_PFloor = value;
        }
    }

    [HideInInspector]
    public bool m_CanOrder;

    Rigidbody2D m_Rigidbody;
    Collider2D m_Collider;

    private ObjectBottom m_PrivateBottom;
    public ObjectBottom m_Bottom
    {
        get {
            if(m_PrivateBottom == null)
            {
                m_PrivateBottom = GetComponent<ObjectBottom>();
            }
            return m_PrivateBottom;
        }
        set
        {
            m_PrivateBottom = value;
        }
    }

	public virtual void Start () {

        m_Collider = GetComponent<Collider2D>();
        m_Rigidbody = GetComponent<Rigidbody2D>();
        
        FindFloor(transform.position);
        
        m_Bottom = GetComponent<ObjectBottom>();

        if(m_Parameters != null)
            m_CanOrder = m_Parameters.m_CanOrder;

        if (m_CanOrder)
            OrderObject(ZLayer.Idle);
    }

    /// <summary>
    /// The parent's z is added so a child ends up at the computed depth in world space.
    /// </summary>
    public void OrderObject(ZLayer layer)
    {
        if (transform.parent != null)
        {
            transform.position = GetOrderedPosition(transform.position, layer, m_Floor) + new Vector3(0, 0, transform.parent.position.z);
        }
        else {
            transform.position = GetOrderedPosition(transform.position, layer, m_Floor);
        }
    }

    public void EnableOrder(bool value) {
        OrderedObject[] objs = gameObject.GetComponents<OrderedObject>();
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].m_CanOrder = value;
        }
        m_CanOrder = value;
    }

    /// <summary>
    /// Uses m_Floor as updated by FindFloor, not the floor argument. Example: corners (0,0) and
    /// (10,10) and a bottom at (5,2.5) give a screen position of (0.5,0.75), so Idle gives z = -5 -
    /// 7.5 = -12.5, Front subtracts another 15 to give -27.5, and Elevator gives -12.5 + 45 = 32.5.
    /// The returned x and y are the clamped position without the bottom offset.
    /// </summary>
    public virtual Vector3 GetOrderedPosition(Vector3 v, ZLayer layer, int floor) {
        FindFloor(v);
        Vector3[] vs = GetCorners(v, m_Floor);

        v = LimitColliderBounds(v, vs);

        Vector3 cv = v;
        if(m_Bottom == null)
        {
            Debug.Log(name);
        }
        v += m_Bottom.GetOffset();

        // y is flipped so that the bottom of the floor maps to 1, which makes lower objects get a
        // more negative z.
        var positionOfScreen = new Vector2((v.x - vs[0].x) / (vs[1].x - vs[0].x), (v.y - vs[0].y) / (vs[1].y - vs[0].y));
        positionOfScreen = new Vector2(positionOfScreen.x, 1 - positionOfScreen.y);
        var orderedZPosition = positionOfScreen.x * -10 + positionOfScreen.y * -10 - ((int)layer * 5);
        if (layer == ZLayer.Elevator)
            orderedZPosition = positionOfScreen.x * -10 + positionOfScreen.y * -10 + 45;

        return new Vector3(cv.x, cv.y, orderedZPosition);
    }


    public Vector3 LimitCameraBounds(Vector3 pos, Vector3[] vs)
    {
        pos.x = Mathf.Clamp(pos.x, vs[0].x, vs[1].x);
        pos.y = Mathf.Clamp(pos.y, vs[0].y, vs[1].y);

        return pos;
    }

    public Vector3 LimitColliderBounds(Vector3 pos, Vector3[] vs)
    {
        if (m_Collider == null)
            return pos;

        // The yOffset is the distance from the pivot to the collider center, so the clamp limits
        // the collider rather than the pivot.
        var yOffset = (m_Rigidbody != null ? m_Rigidbody.position.y : transform.position.y) - m_Collider.bounds.center.y;
        pos.x = Mathf.Clamp(pos.x, vs[0].x + m_Collider.bounds.extents.x, vs[1].x - m_Collider.bounds.extents.x);
        pos.y = Mathf.Clamp(pos.y, vs[0].y + m_Collider.bounds.extents.y + yOffset, vs[1].y - m_Collider.bounds.extents.y + yOffset);

        return pos;
    }

    /// <summary>
    /// When several floor rectangles contain the point, the last match wins; when none does,
    /// m_Floor is left unchanged.
    /// </summary>
    public void FindFloor(Vector3 position) {
        for (int i = 0; i < CameraControll.CallFloorCount(); i++)
        {
            if (CameraControll.CallGetFloorRect(i).Contains(position))
            {
                m_Floor = i;
            }
        }
    }
    public int GetFloor(Vector3 position)
    {
        int i_Floor = -1;
        for(int i = 0; i < CameraControll.CallFloorCount(); i++)
        {
            if (CameraControll.CallGetFloorRect(i).Contains(position))
            {
                i_Floor = i;
            }
        }

        return i_Floor;
    }

    /// <summary>
    /// Returns the bottom-left and top-right corners of the floor rectangle, with z set to 0.
    /// </summary>
    public Vector3[] GetCorners(Vector3 position, int floor) {
        if(floor < 0)
        {
            Debug.LogError(this + " order");
        }
        var limitBox = CameraControll.CallGetFloorRect(floor);
        var v = new Vector3[2];
        v[0] = new Vector3(limitBox.x, limitBox.y, 0);
        v[1] = new Vector3(limitBox.x + limitBox.width, limitBox.y + limitBox.height, 0);

        return v;
    }
}
