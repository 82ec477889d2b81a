/*
 * Shows a series of prefab scenes loaded from Resources under MagicTips/, cycling through
 * m_Scenes. LoadScene fixes the current index, advances the next one and starts an async load;
 * StartScene instantiates that prefab under m_Scene, using the async result only if it is finished
 * and matches, otherwise loading synchronously. It enables the camera and starts a coroutine that
 * ramps the container's speed from 0 to 1 after m_DelayTime. FinishScene disables the camera and
 * destroys the instance; only the next index is saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MagicTipsMicroSaveData : StateMicroSaveData
{
    public int Image;
}

/// <summary>
/// Pairs a pending async request with the scene index it loads, so StartScene can tell it belongs
/// to the scene being shown.
/// </summary>
public class MagicTipsLoad
{
    public int Scene;
    public ResourceRequest Request;
}

public class MagicTips : InteractableObject
{
    [SerializeField]
    protected Transform m_Scene;
    [SerializeField]
    protected string[] m_Scenes;
    [SerializeField]
    protected Camera m_Camera;
    [SerializeField]
    protected float m_DelayTime;

    /// <summary>
    /// m_SceneIndex is the next scene to load and m_CurSceneIndex the one StartScene shows; both
    /// wrap by modulo over m_Scenes.
    /// </summary>
    protected int m_SceneIndex;
    protected int m_CurSceneIndex;
    protected GameObject m_SceneObject;
    protected MagicTipsLoad m_Load;
    protected float m_Speed;

    public void LoadScene()
    {
        m_CurSceneIndex = m_SceneIndex;
        // Indexes grow without bound and modulo picks the scene, e.g. index 5 with 3 scenes loads
        // scene 2.
        int scene = m_CurSceneIndex % m_Scenes.Length;
        m_SceneIndex++;

        m_Load = new MagicTipsLoad();
        m_Load.Scene = scene;
        m_Load.Request = Resources.LoadAsync<GameObject>("MagicTips/" + m_Scenes[scene]);
    }

    protected override void Init()
    {
        m_Camera.enabled = false;
        m_SceneIndex = 0;
    }

    public override void ResetState()
    {
        base.ResetState();
        m_SceneIndex = 0;
        FinishScene();
    }

    public float StartScene()
    {
        // A scene already shown is reused and restarted, not recreated.
        if (m_SceneObject == null)
        {
            int scene = m_CurSceneIndex % m_Scenes.Length;

            GameObject prefab;
            if (m_Load != null && m_Load.Scene == scene && m_Load.Request.isDone && m_Load.Request.asset != null)
            {
                prefab = (GameObject)m_Load.Request.asset;
            }
            else
            {
                prefab = Resources.Load<GameObject>("MagicTips/" + m_Scenes[scene]);
            }

            m_SceneObject = Instantiate(prefab);
            m_SceneObject.transform.parent = m_Scene;
            m_SceneObject.transform.Identity();
            m_Camera.enabled = true;
        }

        MagicTipsContainer mtc = m_SceneObject.GetComponent<MagicTipsContainer>();
        mtc.Load(m_Scene);
        m_Speed = 0;
        mtc.SetSpeed(m_Speed);

        // Returned duration is the container length plus the delay plus a 1.5 s margin, e.g. 4 s
        // and 0.5 s give 6 s.
        float values = mtc.GetLength() + m_DelayTime + 1.5f;

        StartCoroutine(AnimationMethod());


        return values;
    }

    protected IEnumerator AnimationMethod()
    {
        yield return new WaitForSeconds(m_DelayTime);

        while (true)
        {
            // Speed reaches 1 after about one second of frames, then is pinned to exactly 1.
            m_Speed += Time.deltaTime;
            MagicTipsContainer mtc = m_SceneObject.GetComponent<MagicTipsContainer>();
            mtc.SetSpeed(m_Speed);
            if (m_Speed >= 1)
            {
                m_Speed = 1;
                mtc.SetSpeed(m_Speed);
                break;
            }
            yield return null;
        }
    }

    protected void OnDisable()
    {
        FinishScene();
    }

    public void FinishScene()
    {
        m_Camera.enabled = false;
        DestructObject();

    }

    protected void DestructObject()
    {
        if (m_SceneObject != null)
        {
            // Stopping coroutines first keeps AnimationMethod from reaching the object being
            // destroyed.
            StopAllCoroutines();
            m_SceneObject.GetComponent<MagicTipsContainer>().Destruct();
            Destroy(m_SceneObject);
            m_SceneObject = null;
        }
    }

    public override StateMicroSaveData GetState()
    {
        return new MagicTipsMicroSaveData()
        {
            Image = m_SceneIndex,
        };
    }
    /// <summary>
    /// Restores only the next index; no scene is rebuilt.
    /// </summary>
    public override void ApplyState(StateMicroSaveData data)
    {
        MagicTipsMicroSaveData mtmd = (MagicTipsMicroSaveData)data;
        m_SceneIndex = mtmd.Image;
    }
}
