/*
 * A behaviour model whose creator map starts as a static default shared by all instances, mapping
 * "InputDown" to StandardStaticPlacementModelBase. The first Add on an instance gives it a private
 * copy of that map, so the shared default is never changed. It saves no state, since GetState
 * returns null, and it passes save-dirty marking to the base only when SkipSaveDirty is false.
 */
using UnityEngine;
using System.Collections.Generic;

public class StandardStaticBehaviourModel : BehaviourModelBase
{
    //----------------------------------------------------------------------------

    [SerializeField]
    protected bool SkipSaveDirty;

    //----------------------------------------------------------------------------

    protected static Dictionary<string,System.Type> m_DefaultStaticModels = new
        Dictionary<string,System.Type>(){
            {"InputDown", typeof(StandardStaticPlacementModelBase)}
        };

    //----------------------------------------------------------------------------

    public StandardStaticBehaviourModel()
    {
        // The shared dictionary is assigned by reference; it stays shared until this instance
        // calls Add.
        this.m_Creators = m_DefaultStaticModels;
    }

    //----------------------------------------------------------------------------

    public override void Add(string key, System.Type t, PlacementModelBaseParams prm = null)
    {
        // Reference equality shows whether this instance still points at the shared map; after the
        // copy, later Adds go straight to the private map.
        if(this.m_Creators == m_DefaultStaticModels)
        {
            this.m_Creators = new Dictionary<string, System.Type>(m_DefaultStaticModels);
        }
        base.Add(key, t, prm);
    }

    //----------------------------------------------------------------------------

    public override StateMicroSaveData GetState()
    {
        return null;
    }

    //----------------------------------------------------------------------------

    protected override void SetSaveDirty()
    {
        // When SkipSaveDirty is set, changes never mark this model as needing a save.
        if(!SkipSaveDirty)
        {
            base.SetSaveDirty();
        }
    }
    
    //----------------------------------------------------------------------------
}
