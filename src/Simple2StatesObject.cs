/*
 * Holds a single on/off flag for an interactable, which is saved and restored as a bool.
 * Subclasses show the state by overriding SetOn. The silent flag marks changes that come from
 * enabling, reset and loading.
 */
using UnityEngine;

public class Simple2StatesObject : InteractableObject
{
	protected bool m_On;

    /// <summary>
    /// Reapplies the current state silently each time the object is enabled so that its visuals
    /// match the flag.
    /// </summary>
    protected virtual void OnEnable()
    {
        SetOn(m_On, true);
    }

    public void SetOn(bool on)
    {
		SetOn(on, false);
	}

	protected virtual void SetOn(bool on, bool silent)
	{
		m_On = on;
	}

    public override void ResetState()
    {
        base.ResetState();

        SetOn(false, true);
    }

    public override StateMicroSaveData GetState()
    {
        return new BoolMicroSaveData { ValueB = m_On };
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        // Expects the BoolMicroSaveData written by GetState; another type throws on the cast.
        BoolMicroSaveData b = (BoolMicroSaveData)data;
        SetOn(b.ValueB, true);
    }

    public bool IsOn()
    {
        return m_On;
    }
}
