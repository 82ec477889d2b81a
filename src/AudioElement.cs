/*
 * Holds what is needed to start one sound and creates its AudioController on demand. Parameters
 * given before creation are kept, one per type, and applied by Create; parameters given later go
 * straight to the controller. The controller's OnDestroy calls MarkDestroyed, which clears
 * m_Audio, so IsFinished becomes true once a created sound is gone.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioElement
{
    protected AudioController m_Audio;
    protected Transform m_TargetTransform;
    protected GameObject m_Source;
    protected string m_ClipName;
    protected AudioClip m_Clip;
    protected float m_Delay;
    protected bool m_Loop;
    protected bool m_InGame;

    protected List<AudioParameter> m_Parameters = new List<AudioParameter>();
    protected bool m_Created;

    public void SetParameters(GameObject source, Transform target, string clip1, AudioClip clip2, float delay, bool loop, bool inGame, AudioParameter[] prm)
    {
        m_TargetTransform = target;
        m_Source = source;
        m_ClipName = clip1;
        m_Clip = clip2;
        m_Delay = delay;
        m_Loop = loop;
        m_InGame = inGame;

        if (prm != null)
        {
            m_Parameters.AddRange(prm);
        }
    }

    /// <summary>
    /// Creates the sound already paused, with the pause factor at 0, so that the fade-in after it
    /// can start from silence.
    /// </summary>
    protected void CreateLooped()
    {
        if (m_Audio == null)
        {
            Create();
            m_Audio?.InitialPause(true);
        }
    }

    public void Create()
    {
        if (m_Audio == null)
        {
            // Set before the clip check, so a missing clip leaves m_Audio null and IsFinished true
            // at once.
            m_Created = true;

            GameObject g = GameObject.Instantiate(m_Source, m_TargetTransform);

            if (m_Clip == null)
            {
                m_Clip = SoundManager.Instance.GetClip(m_ClipName);
            }

            if (m_Clip == null)
            {
                Debug.Log("clip missing '" + m_ClipName + "'");
            }

            if (m_Clip != null)
            {
                g.GetComponent<AudioSource>().clip = m_Clip;

                if (m_Delay > 0)
                {
                    g.GetComponent<AudioSource>().PlayDelayed(m_Delay);
                }
                else
                {
                    g.GetComponent<AudioSource>().Play();
                }

                // Set before the controller is added, because Init reads the loop flag to choose
                // the sound's lifetime.
                g.GetComponent<AudioSource>().loop = m_Loop;

                m_Audio = g.AddComponent<AudioController>();
                m_Audio.SetInGame(m_InGame);
                m_Audio.Init(this);

                if (m_ClipName != null)
                {
                    m_Audio.name = "Audio_" + m_Clip.name;
                }

                foreach (AudioParameter p in m_Parameters)
                {
                    if (p is AudioPitch)
                    {
                        m_Audio.SetPitch(p.Value);
                    }
                    else if (p is Volume)
                    {
                        // At creation, Volume applies without a fade. After creation, SetParameter
                        // fades it through SetMaxVolume instead.
                        m_Audio.SetInitMaxVolume(p.Value);
                    }
                    else if (p is PauseStopTime)
                    {
                        m_Audio.SetStopPauseInterpolationTime(p.Value);
                    }
                    else if (p is VolumeTime)
                    {
                        m_Audio.SetMaxVolumeInterpolationTime(p.Value);
                    }
                    else if (p is AudioDistance)
                    {
                        m_Audio.SetDistance(p.Value);
                    }
                    else if (p is RandomTime)
                    {
                        m_Audio.RandomTime();
                    }
                }
            }    
        }
    }

    public void SetParameter(AudioParameter p)
    {
        if (p != null)
        {
            if (m_Audio == null)
            {
                // An earlier parameter of the same exact type is replaced, so each type is kept at
                // most once.
                for (int i = 0; i < m_Parameters.Count; i++)
                {
                    if (m_Parameters[i].GetType() == p.GetType())
                    {
                        m_Parameters[i] = p;
                        return;
                    }
                }

                m_Parameters.Add(p);
            }
            else
            {
                // RandomTime is not applied here; Pause applies it.
                if (p is AudioPitch)
                {
                    m_Audio.SetPitch(p.Value);
                }
                else if (p is Volume)
                {
                    m_Audio.SetMaxVolume(p.Value);
                }
                else if (p is PauseStopTime)
                {
                    m_Audio.SetStopPauseInterpolationTime(p.Value);
                }
                else if (p is VolumeTime)
                {
                    m_Audio.SetMaxVolumeInterpolationTime(p.Value);
                }
                else if (p is AudioDistance)
                {
                    m_Audio.SetDistance(p.Value);
                }

            }
        }
    }

    public void Stop()
    {
        m_Audio?.Stop();
    }

    public bool IsFinished()
    {
        return m_Audio == null && m_Created;
    }

    /// <summary>
    /// Unpausing creates the sound first if it does not exist yet, then fades it in. A true
    /// RandomTime parameter moves playback to a random point on every call.
    /// </summary>
    public void Pause(bool p)
    {
        if (!p)
        {
            CreateLooped();
        }

        m_Audio?.Pause(p);

        if (IsRandomTime())
        {
            m_Audio?.RandomTime();
        }
    }

    protected bool IsRandomTime()
    {
        foreach (AudioParameter prm in m_Parameters)
        {
            if (prm is RandomTime)
            {
                return prm.Value > 0.5f;
            }
        }

        return false;
    }

    public void MarkDestroyed()
    {
        m_Audio = null;
    }

    public float GetTime()
    {
        return m_Audio.GetTime();
    }

    public void SetTime(float time)
    {
        m_Audio?.SetTime(time);
    }
}
