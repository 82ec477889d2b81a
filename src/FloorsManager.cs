/*
 * Shows and hides floor objects in two phases. Callers first set a target state for each floor and
 * mid-floor transform. Release(e) then applies only the entries whose target equals e. This lets
 * the new floors appear at once while hiding the others now or 0.5 s later. Init snapshots each
 * object's active state into both dictionaries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FloorsManager : AdvancedMonoBehaviourWithInit
{
    #region Instance
    public static FloorsManager Instance;

    protected void Awake()
    {
        InstanceStart(ref Instance);
    }

    void OnDestroy()
    {
        InstanceStop(ref Instance);
    }
    #endregion

    [SerializeField]
    public Transform[] m_FloorTransforms;
    
    [SerializeField]
    public Transform[] m_MidFloorTransforms;

    /// <summary>
    /// m_Target holds the wanted active state for each floor object. Release copies matching
    /// entries into m_Cur and onto the object.
    /// </summary>
    protected Dictionary<Transform, bool> m_Cur = new Dictionary<Transform, bool>();
    protected Dictionary<Transform, bool> m_Target = new Dictionary<Transform, bool>();

    protected override void Init()
    {
        for (int i = 0; i < m_FloorTransforms.Length; i++)
        {
            m_Cur[m_FloorTransforms[i]] = m_FloorTransforms[i].gameObject.activeSelf;
            m_Target[m_FloorTransforms[i]] = m_FloorTransforms[i].gameObject.activeSelf;
        }

        for (int i = 0; i < m_MidFloorTransforms.Length; i++)
        {
            m_Cur[m_MidFloorTransforms[i]] = m_MidFloorTransforms[i].gameObject.activeSelf;
            m_Target[m_MidFloorTransforms[i]] = m_MidFloorTransforms[i].gameObject.activeSelf;
        }
    }

    public void EnableAllFloors(bool e)
    {
        // Cancels a pending delayed hide so that it cannot undo this change.
        StopAllCoroutines();
        EnableAllFloorsInternal(e);
        Release(true);
        Release(false);
    }

    public void EnableSingleFloor(int i)
    {
        // Out-of-range indices are clamped, so 7 with 4 floors becomes 3.
        i = Mathf.Clamp(i, 0, m_FloorTransforms.Length - 1);
        EnableAllFloorsInternal(false);
        EnableFloorInternal(i);
        Release(true);
        // New targets show immediately. The others hide after one frame end plus 0.5 s.
        StartCoroutine(ReleaseMethod(false));
    }
    /// <summary>
    /// Adds a floor without clearing other targets. A still-pending delayed hide affects only
    /// entries whose target is false, so this floor stays visible.
    /// </summary>
    public void EnableAdditionalFloor(int i)
    {
        i = Mathf.Clamp(i, 0, m_FloorTransforms.Length - 1);
        EnableFloorInternal(i);
        Release(true);
        Release(false);
    }

    public void Release(bool e)
    {
        foreach (var key in m_Target.Keys)
            if (m_Target[key] == e)
            {
                m_Cur[key] = e;
                key.gameObject.SetActive(e);
            }
    }

    protected IEnumerator ReleaseMethod(bool e)
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(0.5f);
        Release(e);
    }

    protected void EnableAllFloorsInternal(bool e)
    {
        for (int i = 0; i < m_FloorTransforms.Length; i++)
        {
            m_Target[m_FloorTransforms[i]] = e;
        }
        for (int i = 0; i < m_MidFloorTransforms.Length; i++)
        {
            m_Target[m_MidFloorTransforms[i]] = e;
        }
    }

    /// <summary>
    /// Floor i also needs the mid floors on both sides. With i = 2, that is floor 2 plus mid floors
    /// 2 and 1; with i = 0, only mid floor 0.
    /// </summary>
    protected void EnableFloorInternal(int i)
    {
        m_Target[m_FloorTransforms[i]] = true;
        if (i < m_MidFloorTransforms.Length)
            m_Target[m_MidFloorTransforms[i]] = true;
        if (i > 0)
            m_Target[m_MidFloorTransforms[i - 1]] = true;
    }
}
