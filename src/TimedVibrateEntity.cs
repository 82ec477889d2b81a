/*
 * Destroys itself after SetFrameCount's value plus one fixed steps, which unregisters it through
 * OnDisable.
 */
using UnityEngine;

public class TimedVibrateEntity : VibrateEntity
{
	int m_Frames;

	public void SetFrameCount(int frame)
	{
		m_Frames = frame;
	}

    private void FixedUpdate()
	{
		
		
		m_Frames--;
		if(m_Frames < 0)
		{
			Destroy(this);
		}

        

    }

}
