/*
 * Toggles a liquid stream on each press and, while it is open, fills the liquid containers
 * touching it every frame. Opening shows the stream object, unpauses the looping sound, plays the
 * flow particles and starts a fill coroutine; closing reverses this and stops the coroutine.
 * Containers are tracked through collider enter and exit on body roots. The open state is saved as
 * the mere presence of a save object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterStream : InteractableObject
{
	[SerializeField]
	protected SoundType m_LoopSoundType;

	[SerializeField]
	protected GameObject m_LiquidStream;

	[SerializeField]
	protected ParticleSystem m_Flow;

	protected bool m_IsOpen;

    /// <summary>
    /// The HashSet keeps each container once, even if several of its bodies enter.
    /// </summary>
    protected HashSet<LiquidContainer> m_Containers = new HashSet<LiquidContainer>();

    protected AudioElement m_AudioLoop;

    protected override void Init()
    {
        base.Init();

        m_AudioLoop = SoundManager.Instance.CreateAudioLoop(m_LoopSoundType.m_SoundEnum, transform, true);
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        TogglePouring();
    }

	protected virtual void TogglePouring()
    {
        m_IsOpen = !m_IsOpen;

        SetPouring(m_IsOpen, false);

		StartFillIfNeeded();
	}

    public void StartFillIfNeeded()
    {
        // Stopping first keeps exactly one fill loop running, because TogglePouring reaches this
        // method twice when opening.
        StopAllCoroutines();

        if (m_IsOpen)
		{
			StartCoroutine(FillLiquidContainerMethod());
		}
	}

    protected virtual IEnumerator FillLiquidContainerMethod()
    {
        // The liquid colour is read once, when the loop starts.
        Color color = m_Flow.main.startColor.color;

		while (true)
		{
            foreach (var c in m_Containers)
            {
                // Only containers that accept liquid from a food source and are below a fill rate
                // of 100 receive any.
                if (c.Parameters().m_CanTakeFrom.Contains(LiquidContainerType.FoodSourceContainer))
                {
                    if (c.GetLiquidFillRate() < 100)
                    {
                        // Adding 0.5 before the int cast rounds to the nearest whole number. For
                        // example, a 0.021 s frame gives 10.5 + 0.5 = 11.
                        var count = (int)(500 * Time.deltaTime + 0.5f);
                        c.ChangeLiquidLevel(count, null, color);
                    }
				}
            }

			yield return null;
		}
	}

	protected virtual void SetPouring(bool value, bool silent)
    {
        m_LiquidStream.SetActive(value);
        m_AudioLoop?.Pause(!value);
        if (value)
        {
            m_Flow.Play();

			StartFillIfNeeded();
		}
        else
        {
            m_Flow.Stop();
			StopAllCoroutines();
		}
    }

    public override StateMicroSaveData GetState()
    {
        if (m_IsOpen)
        {
            // An empty save object marks the stream as open, and null means closed.
            return new StateMicroSaveData();
        }
        else
        {
            return null;
        }
    }

    public override void ResetState()
    {
        base.ResetState();
        m_Containers.Clear();
        StopAllCoroutines();

        SetPouring(false, true);
        m_IsOpen = false;
    }

    /// <summary>
    /// Unity stops coroutines when the object is disabled, so enabling restores the stream and the
    /// fill loop from m_IsOpen.
    /// </summary>
    protected virtual void OnEnable()
    {
        SetPouring(m_IsOpen, true);
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        // The data's contents are not read, so any saved state reopens the stream.
        m_IsOpen = true;
        SetPouring(true, true);

        StartFillIfNeeded();
    }

	public override void ColliderEnters(PhysicsBody p)
	{
		StaticRun(p.GetRoot().transform, (LiquidContainer lq) =>
		{
			m_Containers.Add(lq);
		});
	}

	public override void ColliderExits(PhysicsBody p)
	{
		StaticRun(p.GetRoot().transform, (LiquidContainer lq) =>
		{
            m_Containers.Remove(lq);
		});
	}
}
