/*
 * Relays Unity's Update, LateUpdate and FixedUpdate to three delegates given to Set. A null
 * delegate is skipped, so Set(null, null, null) silences the component without removing it.
 */
using UnityEngine;

public class PlacementUpdate : MonoBehaviour
{
    protected NoArgumentDelegate        m_FU;
    protected NoArgumentDelegate        m_U ;
    protected NoArgumentDelegate        m_LU;
    
    public void Set(NoArgumentDelegate fu, NoArgumentDelegate u, NoArgumentDelegate lu)
    {
        m_FU = fu;
        m_U  = u;
        m_LU = lu;
    }

    protected
    void
    Update()
    {
        m_U?.Invoke();
    }
    
    protected
    void
    LateUpdate()
    {
        m_LU?.Invoke();
    }

    protected
    void
    FixedUpdate()
    {
        m_FU?.Invoke();
    }

}
