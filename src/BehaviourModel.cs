/*
 * Holds an object's current placement model, created by key from a registry of model types with
 * optional per-key constructor parameters. A string session lock decides who may swap models: an
 * empty lock admits anyone, otherwise only the matching session may. Each swap destructs the
 * previous model and marks the save dirty. Saving stores the model key plus the model's own state
 * string, and loading rebuilds the model from that key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// Save record holding the placement model key and the model's own serialized state.
/// </summary>
public class BehaviourModelBaseMicroSaveData : StateMicroSaveData
{
    public string Model;
	public string ModelParameters;
    
}

#region Base	
public class BehaviourModelBase : InteractableObject
{
    protected string m_LockerString = string.Empty;
    protected Dictionary<string, Type> m_Creators = new Dictionary<string, Type>();
    protected Dictionary<string, PlacementModelBaseParams> m_Params = new Dictionary<string, PlacementModelBaseParams>();
	protected string m_CurModelType;

	protected PlacementModelBase m_PlacementModel;

    public virtual void Add(string key, Type t, PlacementModelBaseParams prm = null)
    {
		// A later Add with the same key replaces the type, and a null prm leaves any earlier
		// params for that key in place.
		m_Creators[key] = t;
        if(prm != null)
        {
            m_Params[key] = prm;
        }
		
    }

	public string GetLockSession()
	{
		return m_LockerString;
	}

	public bool LockBySession(string session)
	{
		// The session that already holds the lock may lock again; any other session fails while
		// the lock is held.
		if(m_LockerString == string.Empty || m_LockerString == session)
		{
			m_LockerString = session;
			return true;
		}
		return false;
	}

	public bool UnLockBySession(string session)
	{
		// Unlocking an object that is not locked also returns true.
		if(m_LockerString == string.Empty || m_LockerString == session)
		{
			m_LockerString = string.Empty;
			return true;
		}
		return false;
	}

	public void UnLockForced()
	{
		m_LockerString = string.Empty;
	}

    protected override void OnDestroy()
	{
		if(m_PlacementModel != null)
		{
			m_PlacementModel.Destruct();
            m_PlacementModel = null;
		}
	}

	public virtual PlacementModelBase CreatePlacementModel(string type = "PostDrag", string session = "", PlacementModelBaseParams parameters = null)
	{
		// Same admission rule as LockBySession, but this does not take the lock.
		if(m_LockerString == session || m_LockerString == string.Empty)
		{
            SetSaveDirty();

			if(m_PlacementModel != null)
			{
				m_PlacementModel.Destruct();
				m_PlacementModel = null;
			}

			Type t;
			// An unknown key leaves no model, yet m_CurModelType is still set to it and null is
			// returned.
			if(m_Creators.TryGetValue(type, out t))
			{
				m_PlacementModel = (PlacementModelBase)Activator.CreateInstance(t);
				if(m_PlacementModel != null)
				{
					m_PlacementModel.SetParent(this);
					m_PlacementModel.SetParameters(parameters);
					PlacementModelBaseParams p = null;
					m_Params.TryGetValue(type, out p);
					m_PlacementModel.SetCtrParameters(p);
					m_PlacementModel.Construct();
				}
			}

			m_CurModelType = type;

			return m_PlacementModel;
		}

		return null;
	}

    protected virtual void SetSaveDirty()
    {
        SaveManager.Instance.SetDirty();
    }

	public PlacementModelBase GetCurModel()
	{
		return m_PlacementModel;
	}

	public string GetCurModelType()
	{
		return m_CurModelType;
	}

    public override void ResetState()
    {
        if(m_PlacementModel != null)
        {
            m_PlacementModel.InstantFinalization();
        }
        m_PlacementModel = null;
        m_CurModelType = string.Empty;
        UnLockForced();
		// With an empty key, unless a creator is registered under it, this only marks the save
		// dirty and leaves no model.
		CreatePlacementModel(string.Empty, string.Empty);


       
	}

    public override void PreSave()
	{
		if(m_PlacementModel != null)
        {

            m_PlacementModel.InstantFinalization();
            this.Run<DynamicPosition>((dp)=>{
                dp.PreSave();
            });
        }
    }

    public override StateMicroSaveData GetState()
    {
        BehaviourModelBaseMicroSaveData r = new BehaviourModelBaseMicroSaveData();

        r.Model = m_CurModelType;
        if(m_PlacementModel != null)
        {
            r.ModelParameters = m_PlacementModel.GetState();
        }

        return r;
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        if(data is BehaviourModelBaseMicroSaveData)
        {

            BehaviourModelBaseMicroSaveData bmbmd = (BehaviourModelBaseMicroSaveData)data;

            // The model is rebuilt with the empty session, so a lock held by any session makes
            // this return null and the saved parameters are dropped.
            var pr = CreatePlacementModel(bmbmd.Model, string.Empty);
            if(pr != null)
            {
                pr.ApplyState(bmbmd.ModelParameters);
            }

            
        }
    }
}
#endregion	
