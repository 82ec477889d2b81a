/*
 * Base for UI components that gives buttons hover feedback. SetUpButton makes sure the target has
 * an EventTrigger, then adds pointer-enter and pointer-exit entries. While the button is
 * interactable, these play a sound and tween the scale to 1.2, or back to 1.0. Each TriggerEvent
 * created is kept in m_Triggers so that OnDestroy can strip its listeners. An override of
 * OnDestroy clears them only if it calls the base.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class GUIComponent : AdvancedMonoBehaviour
{
    protected List<EventTrigger.TriggerEvent> m_Triggers = new List<EventTrigger.TriggerEvent>();

    protected void SetUpButton(LevelSelectPollygonButton b)
    {
        SetUpButton(b.transform);
    }

    protected void SetUpButton(Button b)
    {
        SetUpButton(b.transform);
    }

    protected void SetUpButton(Transform t)
    {
        var et = t.GetComponent<EventTrigger>();
        if (et == null)
        {
            et = t.gameObject.AddComponent<EventTrigger>();
        }


        AddEventTrigger(et,
           () =>
           {
               // Interactable is read from a Button on the same object each time the event fires,
               // so the Transform overload needs a Button there too.
               if (et.GetComponent<Button>().interactable)
               {
                   SoundManager.Instance.CreateAudio(PickSounds.Plastic);
                   ScaleUp(et.gameObject, 1.2f);
               }
           }, EventTriggerType.PointerEnter);

        AddEventTrigger(et,
        () =>
        {
            if (et.GetComponent<Button>().interactable)
            {
                ScaleUp(et.gameObject, 1.0f);
            }
        }, EventTriggerType.PointerExit);
    }

    /// <summary>
    /// The same TweenLocalScale is reused and restarted on every call, starting from the current
    /// scale. For example, leaving at scale 1.1 tweens from 1.1 to 1.0 over 0.3 s.
    /// </summary>
    protected void ScaleUp(GameObject g, float target)
    {
        var comp = g.GetComponent<TweenLocalScale>();
        if (comp == null)
        {
            comp = g.AddComponent<TweenLocalScale>();
        }
        comp.duration = 0.3f;
        comp.m_From = g.transform.localScale;
        comp.m_To = Vector3.one * target;
        comp.Reset();
        comp.Play(true);
    }

    protected void AddEventTrigger(EventTrigger et, UnityAction action,
        EventTriggerType triggerType)
    {
        var trigger = new EventTrigger.TriggerEvent();
        // Wraps the parameterless action so it can act as an event-data listener; the event data
        // itself is ignored.
        trigger.AddListener((eventData) =>
        {
            action();
        });

        m_Triggers.Add(trigger);

        var entry = new EventTrigger.Entry { callback = trigger, eventID = triggerType };
        et.triggers.Add(entry);
    }

    /// <summary>
    /// Stretches both RectTransforms to fill their own parents exactly, with zero margins; both
    /// objects must have a RectTransform.
    /// </summary>
    protected void Offset(Transform parent, Transform obj)
    {
        var r1 = parent.GetComponent<RectTransform>();
        r1.anchorMax = new Vector2(1, 1);
        r1.anchorMin = new Vector2(0, 0);
        r1.offsetMax = new Vector2(0, 0);
        r1.offsetMin = new Vector2(0, 0);

        var r2 = obj.GetComponent<RectTransform>();
        r2.anchorMax = new Vector2(1, 1);
        r2.anchorMin = new Vector2(0, 0);
        r2.offsetMax = new Vector2(0, 0);
        r2.offsetMin = new Vector2(0, 0);
    }

    protected virtual void EnableButtonsActivity(bool value)
    {

    }

    protected virtual void OnDestroy()
    {

        foreach (var et in m_Triggers)
        {
            et.RemoveAllListeners();
        }
        m_Triggers.Clear();
    }
}
