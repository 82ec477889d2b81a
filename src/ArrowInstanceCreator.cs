/*
 * Spawns arrows through the base creator and gives each one a random element from
 * m_AvailableArrows, with no effects.
 */
using System;
using UnityEngine;

public class ArrowInstanceCreator : ObjectInstanceCreator
{
    [SerializeField] protected ArrowElementType[] m_AvailableArrows;

    public override GameObject CreateObject()
    {
        GameObject ob = base.CreateObject();
        // Integer Random.Range excludes its maximum, so each entry from 0 to Length-1 can be
        // picked.
        ob.GetComponent<ArrowElement>().ChangeArrowVisual(m_AvailableArrows[UnityEngine.Random.Range(0, m_AvailableArrows.Length)], false);
        return ob;
    }
}
