using UnityEngine;

public class AudioOnClick : InteractableObject
{
    [SerializeField]
    protected SoundType m_Sound;

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        SoundManager.Instance.CreateAudio(m_Sound.m_SoundEnum, 0, false, gameObject.transform, true);
    }
}
