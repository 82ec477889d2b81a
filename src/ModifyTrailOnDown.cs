/*
 * Shortens a particle trail to m_DownValue while the object is pressed. After release it restores
 * m_NormalValue 0.3 s later, but only if the object ended up mounted or snapped into a holder;
 * otherwise the short trail stays.
 */
using UnityEngine;

public class ModifyTrailOnDown : InteractableObject
{
    public float                            m_NormalValue       = 0.5f;
    public float                            m_DownValue         = 0.1f;

    public ParticleSystem                   m_Particles;

    private ParticleSystem.TrailModule      m_Trail;


    protected override void Init()
    {
        base.Init();

		 if(m_Particles == null) {
    		m_Particles = GetComponent<ParticleSystem>();
		} 

        if (m_Particles != null) {
            // TrailModule is a view onto the particle system, so later writes to its lifetime
            // change the system itself.
            m_Trail = m_Particles.trails;
        }
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        if (m_Particles != null)
        {
            m_Trail.lifetime = m_DownValue;
        }
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        
        if (m_Particles != null)
        {
			if (GetComponent<Mount> () != null && GetComponent<Mount> ().IsMounted ()) {
				// Invoke finds the method by name, so renaming ResetTrailLife breaks this without
				// a compile error.
				Invoke ("ResetTrailLife", 0.3f);
			}

			if (GetComponent<Snapper> () != null && GetComponent<Snapper> ().GetSnapperHolder () != null) {
				Invoke ("ResetTrailLife", 0.3f);
			}
        }
    }

    private void ResetTrailLife()
    {
        m_Trail.lifetime = m_NormalValue;
    }
}
