/*
 * Cycles its vibration registration: it stays registered for 101 fixed steps and then unregistered
 * for 101, repeating. The first on phase follows the base OnEnable registration.
 */
using UnityEngine;

public class LoopVibrateEntity : VibrateEntity
{
	int m_VibrateFrame = 100;
	int m_SilentFrame = 100;
	bool m_IsOn = true;

    private void FixedUpdate()
	{
		
		if(m_IsOn)
		{
			m_VibrateFrame--;
			if(m_VibrateFrame < 0)
			{
				VibrateManager.Instance.Unregister(this);
				m_IsOn = false;
				m_VibrateFrame = 100;
			}
		}
		else
		{
			m_SilentFrame--;
			if(m_SilentFrame < 0)
			{
				
				VibrateManager.Instance.Register(this);
				m_IsOn = true;
				m_SilentFrame = 100;
			}
		}
		
		

    }

}
