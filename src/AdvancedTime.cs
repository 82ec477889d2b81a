/*
 * Singleton that counts rendered frames and fixed steps taken while the application has focus.
 * Each frame it also computes how far render time lies between fixed steps.
 */
using UnityEngine;

public class AdvancedTime : AdvancedMonoBehaviour
{
    public static AdvancedTime Instance;
    
    protected int m_Frame;
    protected int m_FixedFrame;
    protected float m_Prev;
    protected float m_Cur;

	protected void Awake()
	{
		InstanceStart(ref Instance);
	}

	protected void OnDestroy()
	{
		InstanceStop(ref Instance);
	}

	protected void FixedUpdate()
	{
        if(Application.isFocused)
        {
            m_FixedFrame++;
        }
		
	}

	protected void Update()
	{
        m_Frame++;
		// Fraction of a fixed step elapsed since the last physics step, e.g. time 1.05, fixedTime
		// 1.04 and step 0.02 give 0.5; m_Prev is its complement.
		m_Cur = (Time.time - Time.fixedTime) / Time.fixedDeltaTime;
        m_Prev = 1f - m_Cur;
    }

    public int GetFrame()
    {
        return m_Frame;
    }

    public int GetFixedFrame()
    {
        return m_FixedFrame;
    }

    public float GetPrev()
    {
        return m_Prev;
    }

    public float GetCur()
    {
        return m_Cur;
    }




}
