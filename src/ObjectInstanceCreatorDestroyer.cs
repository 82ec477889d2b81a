/*
 * Records every object this creator makes. When a recorded object is released inside this trigger,
 * it shrinks, tweens to this object and is destroyed with a drop sound. Entering the trigger
 * registers a release handler keyed by this GameObject, and leaving the trigger removes it, so
 * only drops made inside count.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectInstanceCreatorDestroyer : ObjectInstanceCreator 
{
    public SoundType m_DropSound = new SoundType(DropSounds.Drop);

    public List<GameObject> m_ObjectsCreated = new List<GameObject>();

    protected override GameObject CreateObject(GameObject g)
    {
        GameObject go = base.CreateObject(g);
        m_ObjectsCreated.Add(go);
        return go;
    }

	protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        GravityObject g = other.GetComponent<GravityObject>();
        if (g != null && m_ObjectsCreated.Contains(other.gameObject) ) //exists and have a gravity
        {
            g.AddEvent(ActionType.Up, gameObject,() => 
            {
                // Gravity is switched off first, so the object does not start its own fall during
                // the tween.
                g.EnableGravity(false); //disable automatic physics caused by trigger
                TweenScale.Begin(g.gameObject, 0.4f, Vector3.one * 0.75f);
                TweenPosition.Begin(g.gameObject, 0.4f, transform.position, g.transform.position,() => 
                {
                    SoundManager.Instance.CreateAudio(m_DropSound.m_SoundEnum);
                    // The object leaves the list before it is destroyed, so the list never keeps a
                    // destroyed reference.
                    m_ObjectsCreated.Remove(g.gameObject);
                    Destroy(g.gameObject);
                }, UITweener.Method.Linear);
            }, 1); //Destroys object if dropped inside trigger (and if is an object created by me).
        }
	}

	protected virtual void OnTriggerExit2D(Collider2D other)
	{
        GravityObject g = other.GetComponent<GravityObject>();
		if (g != null) {
            g.RemoveEvent(ActionType.Up, gameObject);
        }
	}
}
