using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An ordered object that is pressed, moved and released: keeps whether it is pressed and the offset at
/// which it was picked, and runs the extra events that other objects register, per moment of the touch and
/// per registering object, the highest priority first.
/// </summary>
public class MovingObject : OrderedObject
{
    protected class ActionEvent
    {
        public GameObject Key;
        public ActionDelegate Action;
        public int Priority;
    }

    [HideInInspector]
    public bool m_Pressed;
    [HideInInspector]
    public Vector3 m_StartDragOffset;

    protected Dictionary<ActionType, List<ActionEvent>> m_Events = new Dictionary<ActionType, List<ActionEvent>>();

    public virtual void ActionDown(Vector3 mousePosition)
    {
        m_Pressed = true;
        RunEvents(ActionType.Down);
    }

    public virtual void ActionStay(Vector3 mousePosition)
    {
    }

    public virtual void ActionUp(Vector3 mousePosition)
    {
        m_Pressed = false;
        RunEvents(ActionType.Up);
    }

    /// <summary>
    /// Called when a press on another object is passed on to this one.
    /// </summary>
    public virtual void OnActionDownReceived()
    {
        m_Pressed = true;
    }

    /// <summary>
    /// Called when a release on another object is passed on to this one.
    /// </summary>
    public virtual void OnActionUpReceived()
    {
        m_Pressed = false;
    }

    public void AddEvent(ActionType type, GameObject key, ActionDelegate action, int priority = 0)
    {
        RemoveEvent(type, key);
        if (!m_Events.ContainsKey(type))
            m_Events[type] = new List<ActionEvent>();
        m_Events[type].Add(new ActionEvent { Key = key, Action = action, Priority = priority });
        m_Events[type].Sort((a, b) => b.Priority.CompareTo(a.Priority));
    }

    public void RemoveEvent(ActionType type, GameObject key)
    {
        List<ActionEvent> list;
        if (m_Events.TryGetValue(type, out list))
            list.RemoveAll(e => e.Key == key);
    }

    public bool HasEvent(ActionType type)
    {
        List<ActionEvent> list;
        return m_Events.TryGetValue(type, out list) && list.Count > 0;
    }

    protected void RunEvents(ActionType type)
    {
        List<ActionEvent> list;
        if (!m_Events.TryGetValue(type, out list))
            return;
        foreach (ActionEvent e in new List<ActionEvent>(list))
            e.Action();
    }
}
