// Stand-in for Unity's EventSystem (UnityEngine.EventSystems) with its touch input module and graphic raycaster, and
// for Unity's OnMouse messages to colliders. Each frame, before Update, while an EventSystem is active and enabled, a
// touch goes to the topmost active UI Graphic under it that takes raycasts (its RectTransform's rect as the camera
// above it shows it; later siblings and deeper children are drawn over earlier ones): pointer enter and down when it
// goes down, exit and enter as it moves from one element to another, then up, click (when it comes up over what it
// went down on) and exit, each to the element or the nearest parent with a handler, as Unity does. A touch that moves
// 10 pixels from where it went down begins a drag (begin, then drag each frame) to the nearest parent with a drag
// handler, which takes the press from the element: it gets its pointer up then and no click. A touch that no
// UI element takes goes to the 2D collider under it through the camera that shows it (the camera above it, else the
// main camera): OnMouseDown, then OnMouseUp and, when it comes up over the same collider, OnMouseUpAsButton.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
  public class EventSystem : UIBehaviour
  {
    private sealed class Pointer
    {
      public PointerEventData Data;
      public bool UI;
      public GameObject Enter;
      public GameObject Press;
      public GameObject Drag;
      public Vector2 PressPosition;
      public bool Dragging;
      public Collider2D Collider;
    }

    private static readonly Dictionary<int, Pointer> s_Pointers = new Dictionary<int, Pointer>();

    internal static void SendPointerEvents()
    {
      if (Input.touchCount == 0)
      {
        return;
      }
      EventSystem current = null;
      foreach (MonoBehaviour mb in EngineLoop.s_Behaviours)
      {
        if (mb is EventSystem && mb.isActiveAndEnabled)
        {
          current = (EventSystem)mb;
          break;
        }
      }
      for (int i = 0; i < Input.touchCount; i++)
      {
        Touch touch = Input.GetTouch(i);
        Pointer p;
        if (touch.phase == TouchPhase.Began)
        {
          p = s_Pointers[touch.fingerId] = new Pointer { Data = new PointerEventData(current) };
        }
        else if (!s_Pointers.TryGetValue(touch.fingerId, out p))
        {
          continue;
        }
        p.Data.position = touch.position;
        GameObject over = current != null && (p.UI || touch.phase == TouchPhase.Began) ? RaycastUI(touch.position) : null;
        if (touch.phase == TouchPhase.Began && over != null)
        {
          p.UI = true;
          Hover(p, over);
          p.Press = ExecuteHierarchy<IPointerDownHandler>(over, h => h.OnPointerDown(p.Data)) ?? GetEventHandler<IPointerClickHandler>(over);
          p.Drag = GetEventHandler<IDragHandler>(over);
          p.PressPosition = touch.position;
        }
        else if (touch.phase == TouchPhase.Began)
        {
          p.Collider = RaycastCollider(touch.position);
          if (p.Collider != null)
          {
            p.Collider.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
          }
        }
        else if (touch.phase != TouchPhase.Ended)
        {
          if (p.UI && current != null)
          {
            Hover(p, over);
            if (p.Drag != null && !p.Dragging && (touch.position - p.PressPosition).magnitude >= 10f)
            {
              p.Dragging = true;
              Execute<IBeginDragHandler>(p.Drag, h => h.OnBeginDrag(p.Data));
              if (p.Press != p.Drag)
              {
                Execute<IPointerUpHandler>(p.Press, h => h.OnPointerUp(p.Data));
                p.Press = null;
              }
            }
            if (p.Dragging)
            {
              Execute<IDragHandler>(p.Drag, h => h.OnDrag(p.Data));
            }
          }
        }
        else if (p.UI && current != null)
        {
          Execute<IPointerUpHandler>(p.Press, h => h.OnPointerUp(p.Data));
          if (p.Press != null && p.Press == GetEventHandler<IPointerClickHandler>(over))
          {
            Execute<IPointerClickHandler>(p.Press, h => h.OnPointerClick(p.Data));
          }
          ExecuteHierarchy<IPointerExitHandler>(p.Enter, h => h.OnPointerExit(p.Data));
        }
        else if (p.Collider != null && !p.Collider.m_Destroyed)
        {
          p.Collider.gameObject.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
          if (RaycastCollider(touch.position) == p.Collider)
          {
            p.Collider.gameObject.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
          }
        }
        if (touch.phase == TouchPhase.Ended)
        {
          s_Pointers.Remove(touch.fingerId);
        }
      }
    }

    // Exit to the objects from the old element up to the parent it shares with the new one, enter to those from the
    // new element up to it.
    private static void Hover(Pointer p, GameObject target)
    {
      if (p.Enter == target)
      {
        return;
      }
      Transform common = p.Enter != null ? p.Enter.transform : null;
      while (common != null && (target == null || !target.transform.IsChildOf(common)))
      {
        Execute<IPointerExitHandler>(common.gameObject, h => h.OnPointerExit(p.Data));
        common = common.parent;
      }
      for (Transform t = target != null ? target.transform : null; t != null && t != common; t = t.parent)
      {
        Execute<IPointerEnterHandler>(t.gameObject, h => h.OnPointerEnter(p.Data));
      }
      p.Enter = target;
    }

    // The topmost active Graphic that takes raycasts under the screen point.
    private static GameObject RaycastUI(Vector2 screen)
    {
      GameObject hit = null;
      foreach (GameObject go in EngineLoop.s_GameObjects.ToArray())
      {
        if (go.transform.m_Parent == null)
        {
          RaycastUI(go, screen, ref hit);
        }
      }
      return hit;
    }

    private static void RaycastUI(GameObject go, Vector2 screen, ref GameObject hit)
    {
      if (!go.activeInHierarchy)
      {
        return;
      }
      RectTransform rt = go.transform as RectTransform;
      Camera camera = rt != null ? go.GetComponentInParent<Camera>() : null;
      foreach (Component c in go.m_Components)
      {
        Graphic graphic = c as Graphic;
        if (graphic != null && camera != null && graphic.isActiveAndEnabled && graphic.raycastTarget &&
            rt.rect.Contains(rt.InverseTransformPoint(camera.ScreenToWorldPoint(screen))))
        {
          hit = go;
        }
      }
      foreach (Transform child in go.transform.m_Children)
      {
        RaycastUI(child.gameObject, screen, ref hit);
      }
    }

    // The nearest collider under the screen point through the enabled camera that shows it: the camera above it,
    // or the main camera for one under none.
    private static Collider2D RaycastCollider(Vector2 screen)
    {
      foreach (GameObject go in EngineLoop.s_GameObjects.ToArray())
      {
        Camera camera = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
        if (camera != null && camera.enabled && camera.pixelRect.Contains(screen))
        {
          foreach (RaycastHit2D hit in Physics2D.GetRayIntersectionAll(camera.ScreenPointToRay(screen)))
          {
            if ((hit.collider.GetComponentInParent<Camera>() ?? Camera.main) == camera)
            {
              return hit.collider;
            }
          }
        }
      }
      return null;
    }

    // The handlers of that kind on the object's active and enabled components; whether it had any.
    private static bool Execute<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
    {
      bool found = false;
      foreach (Component c in go != null ? go.GetComponents<Component>() : new Component[0])
      {
        T handler = c as T;
        Behaviour b = c as Behaviour;
        if (handler != null && (b == null || b.isActiveAndEnabled))
        {
          found = true;
          try
          {
            call(handler);
          }
          catch (Exception e)
          {
            Debug.LogException(e);
          }
        }
      }
      return found;
    }

    private static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
    {
      for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
      {
        if (Execute(t.gameObject, call))
        {
          return t.gameObject;
        }
      }
      return null;
    }

    // The element or nearest parent with a handler of that kind.
    private static GameObject GetEventHandler<T>(GameObject go) where T : class, IEventSystemHandler
    {
      return ExecuteHierarchy<T>(go, h => { });
    }
  }
}
