using System.Collections;
using UnityEngine;

/// <summary>
/// Controls one playing AudioSource. Its volume is the product of the pause/stop factor, the
/// max-volume factor, the square of the on-screen factor and, in game, the IngameAudio volume. Each
/// factor is an IntervalMover that UpdateMethod eases every frame. The coroutine destroys the game
/// object once the stop fade reaches zero, the clip's lifetime runs out or the source is cleared,
/// and OnDestroy then tells the owning AudioElement. Setters restart the coroutine, because a pause
/// that fades to zero ends it.
/// </summary>
public class AudioController : MonoBehaviour
{
    /// <summary>
    /// All movers use 100000 steps and start at full value.
    /// </summary>
    protected IntervalMover m_PauseStopVolumeMover = new IntervalMover(100000, DefaultPauseTime);
    protected IntervalMover m_VolumeMover = new IntervalMover(100000, DefaultVolumeTime);
    protected IntervalMover m_DistanceMover = new IntervalMover(100000, DefaultDistanceTime);

    public static float DefaultPauseTime = 0.5f;
    public static float DefaultDistanceTime = 1.5f;
    public static float DefaultVolumeTime = 0.5f;

    protected bool m_Initialized;
    protected AudioElement m_Parent;

    protected Transform m_Camera;
    protected AudioSource m_Source;
    protected bool m_InGame;

    protected float m_Distance = 12;
    protected float m_TimeToPlay = 0;
    protected float m_AudioPosition = float.MinValue;

    protected bool m_ControllMoverFinish;

    public void Init(AudioElement parent)
    {
        m_Parent = parent;

        if (m_InGame)
        {
            m_Camera = CameraControll.Instance.GetCamera().transform;
        }

        m_Source = GetComponent<AudioSource>();

        if (m_Source != null)
        {
            if (m_Source.clip == null)
            {
                m_Source = null;
            }
            else
            {
                // Looping clips never time out. Other clips live for their length plus 1 s.
                m_TimeToPlay = (m_Source.loop ? float.MaxValue : m_Source.clip.length + 1);
            }
        }

        SetInitMaxVolume(1);
        // The distance factor starts at its current value, without a fade-in.
        m_DistanceMover.SetInitial(CalcDistanceVolume());

        PassVolume();
        ResumeAudio();

        m_Initialized = true;
    }

    protected void ResumeAudio()
    {
        StopAllCoroutines();

        if (isActiveAndEnabled)
        {
            StartCoroutine(UpdateMethod());
        }
    }

    protected void OnDestroy()
    {
        m_Parent?.MarkDestroyed();
    }

    protected void PassVolume()
    {
        if (m_Source != null)
        {
            float vol = m_PauseStopVolumeMover.Get();
            vol *= m_VolumeMover.Get();
            vol *= Mathf.Pow(m_DistanceMover.Get(), 2);

            if (IngameAudio.Instance != null && m_InGame)
            {
                vol *= IngameAudio.Instance.GetVolume();
            }

            m_Source.volume = vol;
        }
    }

    /// <summary>
    /// Returns 1 while the object is on screen. Horizontally, the factor falls linearly over
    /// m_Distance world units past the screen edge; vertically, it falls over 1 unit. For example,
    /// with m_Distance 12, being 3 units past the side gives 0.75, which PassVolume squares to
    /// about 0.56. In game, it returns 0 when there is no camera.
    /// </summary>
    protected float CalcDistanceVolume()
    {
        float distance = 1;

        if (m_InGame)
        {
            if (m_Camera == null || m_Camera.GetComponent<Camera>() == null)
            {
                return 0;
            }

            // These are the world points of the screen pixels (0,0) and (width,height). distY
            // holds the horizontal factor and distX the vertical one.
            Vector3 topLeft = m_Camera.GetComponent<Camera>().ScreenToWorldPoint(Vector3.zero);
            Vector3 botRight = m_Camera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

            float distY = 1;

            float posX = transform.position.x;

            if (posX < topLeft.x)
            {
                distY = 1 - Mathf.Clamp(Mathf.Abs(posX - topLeft.x), 0, m_Distance) / m_Distance;
            }

            if (posX > botRight.x)
            {
                distY = 1 - Mathf.Clamp(Mathf.Abs(posX - botRight.x), 0, m_Distance) / m_Distance;
            }

            float distX = 1;

            float posY = transform.position.y;

            if (posY < topLeft.y)
            {
                distX = 1 - Mathf.Clamp(Mathf.Abs(posY - topLeft.y), 0, 1);
            }

            if (posY > botRight.y)
            {
                distX = 1 - Mathf.Clamp(Mathf.Abs(posY - botRight.y), 0, 1);
            }

            distance = distX * distY;
        }

        return distance;
    }

    public void SetDistance(float d)
    {
        m_Distance = d;
    }

    public void SetInGame(bool a)
    {
        m_InGame = a;
    }

    public void SetMaxVolumeInterpolationTime(float t)
    {
        m_VolumeMover.SetTime(t);
        ResumeAudio();
    }

    public void SetInitMaxVolume(float m)
    {
        m_VolumeMover.SetInitial(Mathf.Clamp(m, 0, 1));
        PassVolume();
        ResumeAudio();
    }

    public void SetMaxVolume(float m)
    {
        m_VolumeMover.Set(Mathf.Clamp(m, 0, 1));
        PassVolume();
        ResumeAudio();
    }

    public void SetPitch(float m)
    {
        if (m_Source != null)
        {
            m_Source.pitch = m;
        }
    }

    public void SetStopPauseInterpolationTime(float t)
    {
        m_PauseStopVolumeMover.SetTime(t);
        ResumeAudio();
    }

    /// <summary>
    /// Fades to silence. The flag makes reaching zero destroy the object instead of just disabling
    /// it, and it blocks later pause changes to the fade.
    /// </summary>
    public void Stop()
    {
        m_PauseStopVolumeMover.Set(0);
        m_ControllMoverFinish = true;
        ResumeAudio();
    }

    /// <summary>
    /// Applies the pause state immediately, disables the source and halts the coroutine, so the
    /// object waits silently until Pause(false).
    /// </summary>
    public void InitialPause(bool p)
    {
        if (!m_ControllMoverFinish)
        {
            m_PauseStopVolumeMover.SetInitial(p ? 0 : 1);

            PassVolume();

            if (m_Source != null)
            {
                m_Source.enabled = false;
            }

            StopAllCoroutines();
        }
    }

    public void Pause(bool p)
    {
        if (!m_ControllMoverFinish)
        {
            m_PauseStopVolumeMover.Set(p ? 0 : 1);
        }

        if (!p)
        {
            if (m_Source != null)
            {
                m_Source.enabled = true;
            }

            // When resuming from full silence, the distance factor jumps to its current value so
            // it does not fade in from an old one.
            if (m_PauseStopVolumeMover.GetInt() == 0)
            {
                m_DistanceMover.SetInitial(CalcDistanceVolume());
            }
        }

        ResumeAudio();
    }

    public void RandomTime()
    {
        m_Source.time = UnityEngine.Random.Range(0f, m_Source.clip.length);
    }

    protected void OnEnable()
    {
        ResumeAudio();
    }

    protected IEnumerator UpdateMethod()
    {
        while (true)
        {
            if (m_Source != null)
            {
                if (m_Source != null)
                {
                    m_PauseStopVolumeMover.Move(Time.deltaTime);

                    // At zero, a stopped sound clears the source and takes the destroy path below.
                    // A paused one is disabled and the coroutine ends, keeping the object alive
                    // for a later Pause(false).
                    if (m_PauseStopVolumeMover.GetInt() == 0)
                    {
                        if (m_ControllMoverFinish)
                        {
                            m_Source = null;
                        }
                        else
                        {
                            m_Source.enabled = false;
                            break;
                        }
                    }
                }

                if (m_Source != null)
                {
                    m_VolumeMover.Move(Time.deltaTime);
                }

                if (m_Source != null)
                {
                    m_DistanceMover.Set(CalcDistanceVolume());
                    m_DistanceMover.Move(Time.deltaTime);
                }

                if (m_Source != null)
                {
                    PassVolume();
                }
            }

            if (m_Source != null)
            {
                m_TimeToPlay -= Time.deltaTime;

                if (m_TimeToPlay < 0)
                {
                    m_Source = null;
                }
            }

            if (m_Source == null)
            {
                // This check keeps the object from destroying itself before Init has finished.
                if (m_Initialized)
                {
                    GameObjectHelper.Destroy(gameObject);
                    break;
                }
            }

            yield return null;
        }
    }

    public float GetTime()
    {
        return m_Source.time;
    }

    /// <summary>
    /// Restarts playback from the given time.
    /// </summary>
    public void SetTime(float time)
    {
        m_Source.Stop();
        m_Source.time = time;
        m_Source.Play();
    }
}
