// Stand-in for Unity's Transform (UnityEngine): local position/rotation/scale, parent and children, and the
// world values worked out through the parent chain (world = parentRotation * (parentScale * local) + parentPosition).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
  /// <summary>
  /// World position, rotation and matrices are recomputed on every read by walking the parent
  /// chain, and the world setters turn values back into local ones through the parent; the local
  /// setters and relinking raise hasChanged, while CopyLocalFrom copies local values without
  /// raising it.
  /// </summary>
  public class Transform : Component, IEnumerable
  {
    internal Vector3 m_LocalPosition = Vector3.zero;
    internal Quaternion m_LocalRotation = Quaternion.identity;
    internal Vector3 m_LocalScale = Vector3.one;
    internal Transform m_Parent;
    internal readonly List<Transform> m_Children = new List<Transform>();

    public bool hasChanged { get; set; }

    // ---- local values ----

    public Vector3 localPosition
    {
      get { return m_LocalPosition; }
      set { m_LocalPosition = value; hasChanged = true; }
    }

    public Quaternion localRotation
    {
      get { return m_LocalRotation; }
      set { m_LocalRotation = value; hasChanged = true; }
    }

    public Vector3 localScale
    {
      get { return m_LocalScale; }
      set { m_LocalScale = value; hasChanged = true; }
    }

    public Vector3 localEulerAngles
    {
      get { return m_LocalRotation.eulerAngles; }
      set { localRotation = Quaternion.Euler(value); }
    }

    internal virtual void CopyLocalFrom(Transform source)
    {
      m_LocalPosition = source.m_LocalPosition;
      m_LocalRotation = source.m_LocalRotation;
      m_LocalScale = source.m_LocalScale;
    }

    // ---- world values ----

    public Vector3 position
    {
      get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
      set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
    }

    public Quaternion rotation
    {
      get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
      set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
    }

    public Vector3 eulerAngles
    {
      get { return rotation.eulerAngles; }
      set { rotation = Quaternion.Euler(value); }
    }

    // The scale part of the world matrix seen along this transform's own (world) axes.
    public Vector3 lossyScale
    {
      get
      {
        if (m_Parent == null)
        {
          return m_LocalScale;
        }
        Quaternion inverse = Quaternion.Inverse(rotation);
        return new Vector3(
          (inverse * TransformVector(Vector3.right)).x,
          (inverse * TransformVector(Vector3.up)).y,
          (inverse * TransformVector(Vector3.forward)).z);
      }
    }

    internal void SetWorldScale(Vector3 worldScale)
    {
      Vector3 parentScale = m_Parent == null ? Vector3.one : m_Parent.lossyScale;
      localScale = new Vector3(SafeDivide(worldScale.x, parentScale.x), SafeDivide(worldScale.y, parentScale.y), SafeDivide(worldScale.z, parentScale.z));
    }

    private static float SafeDivide(float a, float b)
    {
      return b == 0f ? 0f : a / b;
    }

    public Vector3 right
    {
      get { return rotation * Vector3.right; }
    }

    public Vector3 up
    {
      get { return rotation * Vector3.up; }
    }

    public Vector3 forward
    {
      get { return rotation * Vector3.forward; }
    }

    public Matrix4x4 localToWorldMatrix
    {
      get
      {
        Matrix4x4 local = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
        return m_Parent == null ? local : m_Parent.localToWorldMatrix * local;
      }
    }

    public Matrix4x4 worldToLocalMatrix
    {
      get { return localToWorldMatrix.inverse; }
    }

    // ---- conversions ----

    public Vector3 TransformPoint(Vector3 point)
    {
      for (Transform t = this; t != null; t = t.m_Parent)
      {
        point = t.m_LocalRotation * Vector3.Scale(t.m_LocalScale, point) + t.m_LocalPosition;
      }
      return point;
    }

    public Vector3 TransformPoint(float x, float y, float z)
    {
      return TransformPoint(new Vector3(x, y, z));
    }

    public Vector3 InverseTransformPoint(Vector3 point)
    {
      if (m_Parent != null)
      {
        point = m_Parent.InverseTransformPoint(point);
      }
      return InverseScale(Quaternion.Inverse(m_LocalRotation) * (point - m_LocalPosition));
    }

    public Vector3 InverseTransformPoint(float x, float y, float z)
    {
      return InverseTransformPoint(new Vector3(x, y, z));
    }

    public Vector3 TransformDirection(Vector3 direction)
    {
      return rotation * direction;
    }

    public Vector3 InverseTransformDirection(Vector3 direction)
    {
      return Quaternion.Inverse(rotation) * direction;
    }

    public Vector3 TransformVector(Vector3 vector)
    {
      for (Transform t = this; t != null; t = t.m_Parent)
      {
        vector = t.m_LocalRotation * Vector3.Scale(t.m_LocalScale, vector);
      }
      return vector;
    }

    public Vector3 InverseTransformVector(Vector3 vector)
    {
      if (m_Parent != null)
      {
        vector = m_Parent.InverseTransformVector(vector);
      }
      return InverseScale(Quaternion.Inverse(m_LocalRotation) * vector);
    }

    private Vector3 InverseScale(Vector3 v)
    {
      return new Vector3(SafeDivide(v.x, m_LocalScale.x), SafeDivide(v.y, m_LocalScale.y), SafeDivide(v.z, m_LocalScale.z));
    }

    // ---- moving ----

    public void Translate(Vector3 translation)
    {
      position += TransformDirection(translation);
    }

    public void Translate(float x, float y, float z)
    {
      Translate(new Vector3(x, y, z));
    }

    public void Rotate(Vector3 eulers)
    {
      localRotation = m_LocalRotation * Quaternion.Euler(eulers);
    }

    public void Rotate(float xAngle, float yAngle, float zAngle)
    {
      Rotate(new Vector3(xAngle, yAngle, zAngle));
    }

    public void LookAt(Transform target)
    {
      LookAt(target.position, Vector3.up);
    }

    public void LookAt(Vector3 worldPosition)
    {
      LookAt(worldPosition, Vector3.up);
    }

    public void LookAt(Vector3 worldPosition, Vector3 worldUp)
    {
      Vector3 direction = worldPosition - position;
      if (direction.sqrMagnitude > 0f)
      {
        rotation = Quaternion.LookRotation(direction, worldUp);
      }
    }

    // ---- hierarchy ----

    public Transform parent
    {
      get { return m_Parent; }
      set { SetParent(value, true); }
    }

    public Transform root
    {
      get
      {
        Transform t = this;
        while (t.m_Parent != null)
        {
          t = t.m_Parent;
        }
        return t;
      }
    }

    public int childCount
    {
      get { return m_Children.Count; }
    }

    public Transform GetChild(int index)
    {
      if (index < 0 || index >= m_Children.Count)
      {
        throw new UnityException("Transform child out of bounds");
      }
      return m_Children[index];
    }

    public void SetParent(Transform parent)
    {
      SetParent(parent, true);
    }

    public void SetParent(Transform parent, bool worldPositionStays)
    {
      if (parent == m_Parent)
      {
        return;
      }
      if (parent != null && parent.IsChildOf(this))
      {
        Debug.LogError("Cannot make " + name + " a child of its own descendant " + parent.name);
        return;
      }
      if (worldPositionStays)
      {
        Vector3 worldPosition = position;
        Quaternion worldRotation = rotation;
        Vector3 worldScale = lossyScale;
        SetParentInternal(parent);
        position = worldPosition;
        rotation = worldRotation;
        SetWorldScale(worldScale);
      }
      else
      {
        SetParentInternal(parent);
      }
      EngineLoop.RefreshActive(gameObject);
    }

    // Relinks without keeping world values and without messages.
    internal void SetParentInternal(Transform parent)
    {
      if (m_Parent != null)
      {
        if (parent == null)
        {
          GameObject oldRoot = root.gameObject;
          gameObject.m_Scene = oldRoot.m_Scene;
          gameObject.m_DontDestroyOnLoad = oldRoot.m_DontDestroyOnLoad;
        }
        m_Parent.m_Children.Remove(this);
      }
      m_Parent = parent;
      if (parent != null)
      {
        parent.m_Children.Add(this);
      }
      hasChanged = true;
    }

    public bool IsChildOf(Transform parent)
    {
      for (Transform t = this; t != null; t = t.m_Parent)
      {
        if (t == parent)
        {
          return true;
        }
      }
      return false;
    }

    // A path of child names separated by '/', looked up among children active or not.
    public Transform Find(string n)
    {
      Transform current = this;
      foreach (string part in n.Split('/'))
      {
        if (part.Length == 0)
        {
          continue;
        }
        Transform next = null;
        foreach (Transform child in current.m_Children)
        {
          if (child.name == part && !child.m_Destroyed)
          {
            next = child;
            break;
          }
        }
        if (next == null)
        {
          return null;
        }
        current = next;
      }
      return current;
    }

    public IEnumerator GetEnumerator()
    {
      // Enumerates a copy of the child list taken at the call, so reparenting children inside a
      // foreach still visits every child, unlike Unity, whose enumerator reads the live list by
      // index and can skip some.
      return new List<Transform>(m_Children).GetEnumerator();
    }
  }
}
