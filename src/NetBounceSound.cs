/*
 * Plays one sound picked at random from m_BounceSounds, attached to this object's transform.
 */
using UnityEngine;

public class NetBounceSound : MonoBehaviour {
    [SerializeField] protected SoundType[] m_BounceSounds;
    void BounceSound() {
        int nr = Random.Range(0, m_BounceSounds.Length);
        SoundManager.Instance.CreateAudio(m_BounceSounds[nr], 0, false, transform, true);
    }
}
