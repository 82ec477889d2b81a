/*
 * Holds an input string and a list of output objects, and returns one output picked at random.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ChangableObject
{
    public string m_Input;
    public List<GameObject> m_Outputs;

    public GameObject GetSource() {
        return m_Outputs[UnityEngine.Random.Range(0, m_Outputs.Count)];
    }
}
