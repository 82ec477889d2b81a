/*
 * One tip step. Load instantiates a prefab scene under a parent, optionally attaches an extra
 * object to its Thing1 node, caches its first Animation and hides the scene. Play and Stop toggle
 * the scene, and the step counts as finished when the cached Animation is not playing.
 */
using UnityEngine;

public class MagicTipsContainerEntity : MonoBehaviour
{
    [SerializeField] 
    public GameObject m_Prefab;
    [SerializeField] 
    public GameObject m_AdditionalObject;

    protected Animation m_Animation;
    protected GameObject m_Scene;
    protected GameObject m_Object;

    public void Load(Transform parent)
    {
        m_Scene = Instantiate(m_Prefab);
        m_Scene.transform.parent = parent;
        m_Scene.transform.Identity();

        Transform thing = m_Scene.transform.Find("Thing1");
        // Looks for a direct child first, then does a deep search.
        if (thing == null)
            thing = m_Scene.transform.FindDeepChild("Thing1");

        if (m_AdditionalObject != null && thing != null)
        {
            m_Object = Instantiate(m_AdditionalObject);
            m_Object.transform.parent = thing.transform;
            m_Object.transform.Identity();
        }

        m_Animation = m_Scene.GetComponentInChildren<Animation>();
        Stop();
    }

    public void Play()
    {
        m_Scene.SetActive(true);
    }

    public void Stop()
    {
        m_Scene.SetActive(false);
    }

    public void SetSpeed(float speed)
    {
        AdvancedMonoBehaviour.StaticRunChilds<Animation>(
            m_Scene.transform,
            a =>
            {
                // Applies the speed to the default clip of each Animation run under the scene.
                a[a.clip.name].speed = speed;
            }, false);
    }

    public float GetLength()
    {
        // Returns the length of the cached Animation's default clip; the container sums these
        // lengths.
        return m_Animation[m_Animation.clip.name].length;
    }

    public void Destruct()
    {
        if (m_Object != null)
            Destroy(m_Object);
        m_Object = null;

        if (m_Scene != null)
            Destroy(m_Scene);
        m_Scene = null;
    }

    public bool IsFinished()
    {
        return m_Animation.isPlaying == false;
    }
}
