/*
 * Instance creator that ignores presses, saves no state, and reports the name of its first
 * creatable object.
 */
using UnityEngine;

public class EggInstanceCreator : ObjectInstanceCreator
{
    public override void ActionDown(Vector3 mousePosition, int index)
    {
    }

    public override StateMicroSaveData GetState()
    {
        return null;
    }

    public string GetInstanceName()
    {
        return m_PossibleObjectsToCreate[0].name;
    }
}
