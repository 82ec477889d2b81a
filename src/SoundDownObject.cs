/*
 * Plays the configured sound as soon as the object is pressed, before the base press handling.
 */
using UnityEngine;

public class SoundDownObject : InteractableObject 
{
    public SoundType m_Sound;

    public override void ActionDown(Vector3 mousePosition, int index)
    {              
        SoundManager.Instance.CreateAudio(m_Sound.m_SoundEnum);
        base.ActionDown(mousePosition, index);
    }
}
