/*
 * A behaviour model that maps "InputDown" to StandardPassInputPlacementModel and saves no state,
 * since GetState returns null.
 */
using UnityEngine;

public class StandardPassInputBehaviourModel : BehaviourModelBase
{
    public StandardPassInputBehaviourModel()
    {
        this.Add("InputDown", typeof(StandardPassInputPlacementModel));
    }

    public override StateMicroSaveData GetState()
    {
        return null;
    }
}
