/*
 * Keeps a public list of GameObjects; AddInstance only appends, with no limit and no duplicate
 * check.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectInstanceLimiter : MonoBehaviour
{
	public List<GameObject> m_FruitList = new List<GameObject>(); 

    public void AddInstance(GameObject g)
    {
        m_FruitList.Add(g);
    }
}
