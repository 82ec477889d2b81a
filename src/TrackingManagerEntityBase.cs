/*
 * Base for a timed effect that follows a root transform. After an initial delay it creates its
 * object once, then moves it to the root's position on every late update. Subclasses fill in
 * CreateObject, SetPosition and Destroy.
 */
using UnityEngine;

public class TrackingManagerEntityBase
{
    
    protected float m_Time ;
    protected Vector3 m_Position ;
    protected Transform m_Root ;
    protected Transform m_Parent ;
    protected float m_Delay ;
    protected bool m_Created = false ;
    protected float m_Length ;
    protected float m_InitialDelay ;

    protected void Construct(Transform root, Transform parent, float delay, float length)
    {
        m_Root = root;
        m_Position = m_Root.position;
        m_Time = Time.time;
        m_Parent = parent;
        m_Delay = delay;
        m_Length = length ;
        m_InitialDelay = delay ;
        // A zero or negative delay creates the effect immediately.
        if ( m_Delay <= 0f ) StartEffectIfNeeded() ;
    }

    protected virtual void StartEffectIfNeeded()
    {
        if ( !m_Created )
        {
            m_Created = true ;

            if ( m_Root != null )
            {
                m_Position = m_Root.position;

                CreateObject();

                SetPosition( m_Position ) ;
            }
        }
    }

    protected virtual void CreateObject()
    {

    }

    protected virtual void SetPosition(Vector3 position)
    {

    }

    public virtual bool LateUpdate()
    {
       if ( m_Delay > 0f )
       {
            m_Delay -= Time.deltaTime;
       }
       else
       {
            StartEffectIfNeeded() ;

            if ( m_Root != null )
            {
                // Once the root is destroyed, the last known position is kept.
                m_Position = m_Root.position;
            }
            
            SetPosition( m_Position );

            
            
       }

        // Lifetime counts from construction, not from the effect start: a delay of 0.5 and a
        // length of 2 end it 2.5 s after Construct.
        float t = Time.time - m_Time;
        float f = m_InitialDelay + m_Length;
        return t < f;
    }

    public virtual void Destroy()
    {

    }
}
