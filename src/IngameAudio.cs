/*
 * Singleton holding the global in-game volume factor that AudioController multiplies in.
 * StartVolume fades it up over 1.5 s and StopVolume down over 0.5 s, and Update advances it every
 * frame. ConstructVolume sets it to zero at once.
 */
using UnityEngine;

public class IngameAudio : AdvancedMonoBehaviour
{
    public static IngameAudio Instance;

    public static float DefaultVolumeTimeIn = 1.5f;
    public static float DefaultVolumeTimeOut = 0.5f;

    protected IntervalMover m_VolumeMover = new IntervalMover(100000, DefaultVolumeTimeIn);

    protected void Awake()
    {
        InstanceStart(ref Instance);
    }

    protected void OnDestroy()
    {
        InstanceStop(ref Instance);
    }

    public void ConstructVolume()
    {
        m_VolumeMover.SetInitial(0);
        m_VolumeMover.Set(0);
    }

    public void StartVolume()
    {
        m_VolumeMover.SetTime(DefaultVolumeTimeIn);
        m_VolumeMover.Set(1);
    }

    public void StopVolume()
    {
        m_VolumeMover.SetTime(DefaultVolumeTimeOut);
        m_VolumeMover.Set(0);
    }

    public float GetVolume()
    {
        return m_VolumeMover.Get();
    }

    protected void Update()
    {
        m_VolumeMover.Move(Time.deltaTime);
    }
}
