/*
 * Gives a draggable object momentum. While it is held, horizontal mouse motion is sampled into a
 * four-entry window, and the average of that window becomes the drag power. On release the power
 * decays each frame while the object glides toward a predicted stopping point clamped to the
 * floor. A looping AudioSource plays during the glide, with its volume tied to the power, and
 * one-shot start and stop callbacks fire at either end of the glide. A release with power of 0.3
 * or less never slides and plays the normal drop sound instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class InertableObject : GravityObject
{
    public float m_Friction = 25f;
    /// <summary>
    /// Each callback runs once and is then cleared, so it must be assigned again before the next
    /// glide.
    /// </summary>
    public ActionDelegate m_StartRide, m_StopRide;

    /// <summary>
    /// Rolling window of the latest "Mouse X" readings; ActionUp pads it to four entries.
    /// </summary>
    public List<float> m_DragPowerList = new List<float>(4);
    public bool m_FreeRide;
    public float m_DragPower;
    /// <summary>
    /// Drag power captured at release, before the padded average is taken; only a value above 0.3
    /// lets the object slide.
    /// </summary>
    public float m_InitialDragPower;
    private float m_ReleaseDragPower;
    public bool m_CanSlide;
    public AudioSource m_Source;
	// Use this for initialization
	public override void Start ()
    {		
		base.Start();
        if (m_Source == null)
        {
            m_Source = GetComponent<AudioSource>();
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_CanSlide)
        {
            if (Mathf.Abs (m_DragPower) > 0.01f && !m_Pressed) 
            {
                // This fires only while the power still equals its release value, which is before
                // the first decay step.
                if(m_DragPower == m_ReleaseDragPower && m_StartRide != null)
                {
                    m_StartRide();
                    m_StartRide = null;
                }

                if (m_Source != null)
                {
                    m_Source.volume = Mathf.Abs(m_DragPower * 2);
                }

                // Decay step: a power of 1.0 takes about 95 steps to fall under 0.01.
                m_DragPower /= 1.05f;

                if(Mathf.Abs(m_InitialDragPower) <= 0.3f)
                {
                    return;
                }
				float dir = m_DragPower > 0 ? 1 : -1;

				// dir times power is never negative, so each frame moves the object
				// 10·|power|·deltaTime toward the predicted stop.
				transform.position = Vector3.MoveTowards (transform.position, getOffsetPos (), dir * 10 * Time.deltaTime * m_DragPower);

				OrderObject(ZLayer.Idle);
			} 
            else if(Mathf.Abs(m_DragPower) <= 0.01f)
            {
                if (m_Source != null && m_Source.isPlaying)
                {
                    m_Source.Stop();
                }

                if (m_StopRide != null)
                {
                   m_StopRide();
                    m_StopRide = null;
                }                
            }
		}
	}

	/// <summary>
	/// Replays the remaining decay with the current deltaTime, stepping along x in the drag
	/// direction. It then clamps x to the floor rectangle, so the glide target stays on the floor.
	/// </summary>
	Vector3 getOffsetPos()
    {
        float startDrag = m_DragPower;
		Vector3 ret = transform.position;
		while (Mathf.Abs (startDrag) > 0.01f) 
		{
			startDrag /= 1.05f;
			float dir = m_DragPower > 0 ? 1 : -1;
			ret = Vector3.MoveTowards (ret, ret + new Vector3 (dir * 4, 0, 0), dir * 10 * Time.deltaTime * startDrag);
		}

		Rect limit = CameraControll.CallGetCurrentFloorRect ();
		ret.x = Mathf.Clamp (ret.x, limit.x, limit.x + limit.width);
		return ret;
	}

    public override void DropSound()
    {
        bool playDefaultGravity = true;
        // The slide loop replaces the default drop sound only when the object is gliding and its
        // release power was above 0.3.
        if (m_CanSlide && Mathf.Abs(m_DragPower) > 0.01f && !m_Pressed)
        {
            if (Mathf.Abs(m_InitialDragPower) > 0.3f)
            {
                if (m_Source != null && !m_Source.isPlaying)
                {
                    m_Source.Play();
                    playDefaultGravity = false;
                }
            }
            else if(m_Source != null && m_Source.isPlaying)
            {
                m_Source.Stop();
            }
        }

        if(playDefaultGravity)
            SoundManager.Instance.CreateAudio(m_Parameters.m_DropedSound.m_SoundEnum);
    }

    public override void ActionDown(Vector3 mousePosition)
    {
        base.ActionDown(mousePosition);
        m_DragPowerList.Clear();
        // Grabbing the object stops any glide and its sound, and starts a fresh sample window.
        m_DragPower = 0;

        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        if (m_CanSlide)
        {
            AddDragPower(Input.GetAxis("Mouse X")); 
            m_DragPower = GetAvarageDragPower(); //set drag from average
            m_DragPower = Mathf.Clamp(m_DragPower, -1, 1);
        }
        base.ActionStay(mousePosition);
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        // A short drag is padded with zeros so it counts for less: samples 0.8 and 0.4 give
        // (0.8+0.4+0+0)/4 = 0.3.
        while(m_DragPowerList.Count < 4)
            m_DragPowerList.Add(0);

        m_InitialDragPower = m_DragPower;
        m_DragPower = GetAvarageDragPower(); //set drag from average
        m_DragPower = Mathf.Clamp(m_DragPower, -1, 1);
        m_ReleaseDragPower = m_DragPower;

        base.ActionUp(mousePosition);
    }

    public override void ApplyGravity(bool withsound = true)
    {
        if (m_CanSlide && Mathf.Abs(m_InitialDragPower) > 0.3f)
        {
            // Casts gravity rays at fifths of the predicted slide; an offset of 2 gives 0.4, 0.8,
            // 1.2, 1.6 and 2.0. Gravity is then applied from the ray that
            // GravityManager.GetMaximumDistanceRay picks, with the elevator disabled meanwhile.
            Vector3 newOffset = new Vector3(getOffsetPos().x - transform.position.x, 0, 0);

            GravityManager.EnableElevator(this, false);
            List<RaycastHit2D> allRays = new List<RaycastHit2D>();
            for (int i = 1; i <= 5; i++)
            {
                Vector3 off = newOffset * (i / 5f);
                allRays.AddRange(GravityManager.GetRays(this,off));
            }
            RaycastHit2D ray = GravityManager.GetMaximumDistanceRay(allRays);
            GravityManager.ApplyGravity(this, new List<RaycastHit2D>() { ray }, ray, withsound, newOffset);
            GravityManager.EnableElevator(this, true);
        }
        else
            GravityManager.ApplyGravity(this, withsound, default(Vector3));
    }

    void AddDragPower(float value)
    {
        if (m_DragPowerList.Count >= 4)
        {
            for(int i = 0; i < m_DragPowerList.Count - 1; i++)
            {
                // Shifts every entry left and writes the newest at index 3: [a,b,c,d] plus e
                // becomes [b,c,d,e].
                m_DragPowerList[i] = m_DragPowerList[i + 1];
            }
            m_DragPowerList[3] = value;
        }
        else
            m_DragPowerList.Add(value);
    }

    float GetAvarageDragPower()
    {
        float avarage = 0;

        for(int i = 0; i < m_DragPowerList.Count; i++)
        {
            avarage += m_DragPowerList[i];
        }

        return avarage / m_DragPowerList.Count;
    }
}
