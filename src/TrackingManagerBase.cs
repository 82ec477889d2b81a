/*
 * Owns a list of tracking entities and updates each one in LateUpdate. It destroys and removes any
 * entity whose update reports that it has finished, and Reset destroys all of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrackingManagerBase : AdvancedMonoBehaviour
{
    protected List<TrackingManagerEntityBase> m_Entities = new List<TrackingManagerEntityBase>();

    public void StartEntity(TrackingManagerEntityBase e)
    {
        m_Entities.Add(e);
    }

    protected virtual void LateUpdate()
	{
        // Walking backwards keeps the remaining indices valid while RemoveAt deletes finished
        // entries.
        for(int i = m_Entities.Count - 1; i >= 0; i--)
        {
            if(!m_Entities[i].LateUpdate())
            {

                m_Entities[i].Destroy();
                m_Entities.RemoveAt(i);
            }
        }

    }

    public void Reset()
    {
        foreach(TrackingManagerEntityBase te in m_Entities)
        {
            te.Destroy();
        }

        m_Entities.Clear();
    }
}
