/*
 * Behaviour model whose creator table starts as a shared static table that maps placement keys to
 * the standard model types. Each instance reads that shared table until its first Add, which
 * copies it. Registrations made by one subclass therefore never change the defaults seen by other
 * instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class StandardDynamicBehaviourModel : BehaviourModelBase
{
    
	protected static Dictionary<string, Type> m_DefaultDynamicModels;

    static StandardDynamicBehaviourModel()
    {
        var d =  new Dictionary<string, Type>();

        d.Add("InputDown", typeof(StandardDraggingPlacementModel));
        d.Add("PostDrag", typeof(StandardGravityPlacementModel));
        d.Add("MountSnap", typeof(StandardMountSnapPlacementModel));
        d.Add("Snap", typeof(StandardSnapPlacementModel));
        d.Add("SnapJumpIn", typeof(StandardSnapJumpyInPlacementModel));
        d.Add("UnMountForced", typeof(StandardForcedUnmountPlacementModel));
        d.Add("ShrinkDestroy", typeof(StandardMoveShrinkDestroyPlacementModel));
        d.Add("IdleGround", typeof(StandardIdlePlacementModel));
        d.Add("IdleInWater", typeof(StandardIdleInWaterPlacementModel));
        d.Add("PostDragSubLayer", typeof(StandardSubLayerGravityPlacementModel));
        d.Add("PostDragWaterPool", typeof(StandardWaterPoolPlacementModel));
        

        // IdleGroundLayer uses the plain idle model under a second key.
        d.Add("IdleGroundLayer", typeof(StandardIdlePlacementModel));



        m_DefaultDynamicModels = d;
    }

    public StandardDynamicBehaviourModel() : base()
    {
        // Replaces the per-instance dictionary from the field initializer with the shared default
        // table.
        m_Creators = m_DefaultDynamicModels;
    }


    public override void Add(string key, Type t, PlacementModelBaseParams prm = null)
    {
        // Copy-on-write: this reference check shows whether the instance still shares the static
        // table.
        if(m_Creators == m_DefaultDynamicModels)
        {
            m_Creators = new Dictionary<string, Type>(m_DefaultDynamicModels);
        }

        base.Add(key, t, prm);
    }
}
