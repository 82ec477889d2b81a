/*
 * Runs a Verlet simulation over every atom and constraint below this object. Each fixed step moves
 * the atoms, then relaxes the constraints several times. Each frame, atoms are shifted by part of
 * the system's movement and their transforms are updated. Save and Load turn child states into
 * JSON, keyed by path and component index. Two stored strings hold a default state and a default
 * game state.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;

public class VerletSystem : AdvancedMonoBehaviour
{
    [SerializeField]
    protected Vector3 m_Gravity;

    [SerializeField]
    protected int m_Iterations = 6;

    [SerializeField]
    protected float m_Compensation;

    [SerializeField]
    protected string m_DefaultState;

    [SerializeField]
    protected string m_DefaultGameState;

    protected VerletAtom[] m_Atoms;

    protected VerletConstrain[] m_Constrain;

    protected Vector2 m_Position;

    protected Vector3 m_Scale;

    /// <summary>
    /// Atoms and constraints are gathered only here, so children added later are not simulated. The
    /// starting scale is the base for constraint scaling.
    /// </summary>
    protected void Awake()
    {
        m_Atoms = GetComponentsInChildren<VerletAtom>();
        m_Constrain = GetComponentsInChildren<VerletConstrain>();
        m_Position = transform.position;
        m_Scale = transform.lossyScale;
    }

    /// <summary>
    /// Atoms move first and the constraints are applied afterward, so each step ends with the
    /// distances corrected.
    /// </summary>
    protected void FixedUpdate()
    {
        foreach (VerletAtom atom in m_Atoms)
        {
            atom.FixedProcess(m_Gravity);
        }

        Satisfy();
    }

    public void SatisfyConstrains()
    {
        Satisfy();
    }

    protected void Satisfy()
    {
        // If the system's y scale doubles from its starting value, every rest length is doubled.
        float scale = transform.lossyScale.y / m_Scale.y;

        for (int iter = 0; iter < m_Iterations; ++iter)
        {
            // The sweep direction alternates, so neither end of a chain is always corrected last.
            if (iter % 2 == 0)
            {
                for (int c = 0; c < m_Constrain.Length; ++c)
                {
                    m_Constrain[c].FixedProcess(scale);
                }
            }
            else
            {
                for (int c = m_Constrain.Length - 1; c >= 0; --c)
                {
                    m_Constrain[c].FixedProcess(scale);
                }
            }
        }
    }

    public void Update()
    {
        Vector2 pos = transform.position;
        // If the system moves 1 unit and m_Compensation is 0.5, free atoms are shifted 0.5 with
        // it. Pinned atoms ignore the shift.
        Vector2 dif = (pos - m_Position) * m_Compensation;

        foreach (VerletAtom atom in m_Atoms)
        {
            atom.PositionCompensation(dif);
        }

        // The position is stored before Process runs, so the next frame measures only new
        // movement.
        m_Position = pos;

        foreach (VerletAtom atom in m_Atoms)
        {
            atom.Process();
        }
    }


    [Button("SaveDefaultState")]
    public void SaveDefaultState()
    {
        m_DefaultState = Save();
    }

    [Button("LoadDefaultState")]
    public void LoadDefaultState()
    {
        Load(m_DefaultState);
    }

    [Button("SaveDefaultGameState")]
    public void SaveDefaultGameState()
    {
        m_DefaultGameState = Save();
    }

    [Button("LoadDefaultGameState")]
    public void LoadDefaultGameState()
    {

        // An empty game state falls back to the default state.
        if (m_DefaultGameState != string.Empty)
        {
            Load(m_DefaultGameState);
        }
        else
        {
            Load(m_DefaultState);
        }
    }

    public string Save()
    {
        VerletSaveData data = new VerletSaveData();
        data.Data = new List<VerletSaveEntity>();

        RunChilds<VerletObject>(delegate (VerletObject o)
        {
            string s = o.Save();

            // Objects returning an empty string, such as constraints, are left out of the save.
            if (s != string.Empty)
            {
                VerletSaveEntity e = new VerletSaveEntity();
                o.BaseSave(e, s);
                data.Data.Add(e);
            }
        });

        return JsonUtility.ToJson(data);
    }

    public void Load(string state)
    {
        VerletSaveData data = JsonUtility.FromJson<VerletSaveData>(state);

        if (data == null || data.Data == null)
        {
            return;
        }

        foreach (VerletSaveEntity e in data.Data)
        {
            // Entities whose path or index no longer matches a child are skipped.
            Transform path = transform.Find(e.Path);

            if (path != null)
            {
                VerletObject[] objects = path.GetComponents<VerletObject>();

                if (e.SequenceIndex >= 0 && e.SequenceIndex < objects.Length)
                {
                    objects[e.SequenceIndex].Load(e.State);
                }
            }
        }

        // Resetting the stored position stops the next Update from treating the jump as system
        // movement.
        m_Position = transform.position;
    }

    /// <summary>
    /// The atoms take up their simulated positions with no velocity, and compensation restarts from
    /// the current position.
    /// </summary>
    public void ResetMotionFromTransform()
    {
        m_Position = transform.position;

        foreach (VerletAtom atom in m_Atoms)
        {
            atom.ResetMotionFromTransform();
        }
    }
}
