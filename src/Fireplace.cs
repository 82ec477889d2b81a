/*
 * Fireplace whose fire has three levels: 1 is out, 2 burns, and 3 burns with larger particles.
 * Dropping a DynamicObject tagged Malka on it queues an interaction that shrinks and destroys the
 * object and raises the level by one. FixedUpdate lowers the level by one whenever m_LevelDuration
 * seconds pass without a change. Only lit levels are saved, together with their timestamp, so
 * decay continues from the saved moment.
 */
using UnityEngine;

/// <summary>
/// Save data for a lit fire: its level and the time that level was set.
/// </summary>
public class FirePlaceMicroSaveData : StateMicroSaveData 
{
    public float                    TimeStamp;
    public int                      Level;
}


public class Fireplace : InteractableObject
{
    [SerializeField]
    protected ParticleSystem			m_MainFire;
    [SerializeField]
    protected ParticleSystem            m_Sparks;

    private int                         m_FireLevel = 1;
    /// <summary>
    /// Seconds a level lasts before dropping by one.
    /// </summary>
    private float                       m_LevelDuration = 10;
    private float                       m_LevelTimestamp;

    protected AudioElement              m_Audio;

    protected override void Init()
    {
        base.Init();
        m_Audio = SoundManager.Instance.CreateAudioLoop(CastleSounds.FireLoop, transform, true, new PauseStopTime(1.5f));
        ChangeFireLevel(1);
    }

    private void FixedUpdate()
    {
        // Example: a level set at time 20 drops just after 30, and each change restamps, so level
        // 3 reaches 1 after about 20 s. At level 1 the request for 0 is rejected, so this keeps
        // firing without effect.
        if (Time.time - m_LevelDuration > m_LevelTimestamp)
        {
            ChangeFireLevel(m_FireLevel - 1);
        }
     }

    public override void ColliderInteractsOnActionUp(PhysicsBody p, bool pInitiator)
    {
        // Reacts only when the dropped body started the interaction.
        if (pInitiator)
        {
            var d = p.GetRoot().GetComponent<DynamicObject>();
            if (d != null && d.CompareTag("Malka"))
                AddInteraction(d, this, () => 
                {
                    d.Run<BehaviourModelBase>((BehaviourModelBase bModel) =>
                    {
                        bModel.CreatePlacementModel("ShrinkDestroy", string.Empty, new StandardMoveShrinkDestroyPlacementModelParams(transform, Vector3.zero, Vector3.zero, null));
                        // The level rises inside the Run callback, once the placement model is
                        // made, not when the interaction is queued; a rise past 3 is rejected.
                        ChangeFireLevel(m_FireLevel + 1);
                    });
                }
                
                , transform.position.z);
        }
    }

    protected virtual void ChangeFireLevel(int level)
    {
        // Out-of-range requests change nothing, including the timestamp, so feeding a level-3 fire
        // does not extend its burn.
        if (level < 1 || level > 3) return;

        m_FireLevel = level;
        m_LevelTimestamp = Time.time;

        m_MainFire.EnableEmission(m_FireLevel > 1);
        // Level 3 gives start sizes 0.6 to 0.8 and lower levels 0.4 to 0.6; at level 1 emission is
        // off anyway.
        m_MainFire.SetStartSize(m_FireLevel > 2 ? 0.6f : 0.4f, m_FireLevel > 2 ? 0.8f : 0.6f);

        m_Sparks.EnableEmission(m_FireLevel > 1);

        m_Audio?.Pause(m_FireLevel < 2);
    }

    public override StateMicroSaveData GetState()
    {
        if (m_FireLevel > 1)
            return new FirePlaceMicroSaveData() { Level = m_FireLevel, TimeStamp = m_LevelTimestamp };

        // Null means an unlit fire has nothing to save.
        return null;
    }

    public override void ResetState()
    {
        ChangeFireLevel(1);
        m_Audio.Pause(true);
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        // Any other data, including null, is ignored.
        if (data is FirePlaceMicroSaveData)
        {
            FirePlaceMicroSaveData level = (FirePlaceMicroSaveData)data;
            ChangeFireLevel(level.Level);
            // Restored after ChangeFireLevel, which would otherwise stamp the current time.
            m_LevelTimestamp = level.TimeStamp;
        }
    }
}
