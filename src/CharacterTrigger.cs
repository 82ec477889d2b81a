/*
 * A mount point on a character that records one Mount at a time. CanMount filters by the allowed
 * mount types and rejects mounts from the same parent object. Mount replaces any current mount by
 * forcibly dropping it beside the character, then records the new mount and notifies it. After
 * loading, ApplyState and PostLoad silently re-attach the Mount components found among this
 * transform's children. Subclasses hook in through RecalcAnimation, PlayEffects and
 * GetMountPositionOffset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterTrigger : InteractableObject
{
	protected CharacterBase m_ParentCharacter;

	[SerializeField]
	protected List<MountType> m_AvailableTypes = new List<MountType>();

	protected Mount m_MountedObject;

	protected override void Awake()
	{
		base.Awake();
		// Cached once here; Mount and UnMountForced depend on a CharacterBase existing in a
		// parent.
		m_ParentCharacter = GetComponentInParent<CharacterBase>();
	}

	public virtual bool CanMount(Mount mount)
	{
		// A mount without parameters is logged here and then rejected by the next check.
		if (mount != null && mount.Parameters() == null)
		{
			AnalyticsManager.LogException(new Exception("mount patrams == null "), mount.name);
		}
		if (mount == null || mount.Parameters() == null)
		{
			return false;
		}
		if (m_AvailableTypes == null || !m_AvailableTypes.Contains(mount.Parameters().m_Type))
		{
			return false;
		}
		if (mount.GetParentObject() == GetParentObject())
		{
			return false;
		}
		return true;
	}

	public virtual void Mount(Mount mount)
	{
		m_ParentCharacter.Run(delegate(DynamicScaler s)
		{
			s.RescalePreservedTransforms();
		});
		Mount mounted = GetMounted();
		if (mounted != null)
		{
			UnMountForced(mounted);
		}
		MountSilent(mount);
		mount.OnMounted(this);
	}

	public virtual void MountSilent(Mount mount)
	{
		m_MountedObject = mount;
		RecalcAnimation();
	}

	public void UnMountForcedAll()
	{
		if (m_MountedObject != null)
		{
			UnMountForced(m_MountedObject);
		}
	}

	protected virtual void UnMountForced(Mount mount)
	{
		UnMount(mount);
		CharacterBase characterBase = m_ParentCharacter;
		// The drop target keeps the mount's X and Z and takes the character's height, plus the
		// ObjectBottom offset, minus 0.01. Example: a character at y 2 with bottom offset y -0.5
		// gives 2 - 0.5 - 0.01 = 1.49.
		Vector3 target = mount.GetParentObject().transform.position;
		target.y = characterBase.transform.position.y;
		characterBase.Run(delegate(ObjectBottom b)
		{
			target.y += b.GetOffset().y;
		});
		target.y -= 0.01f;
		mount.Run(delegate(BehaviourModelBase m)
		{
			m.UnLockForced();
			m.CreatePlacementModel("UnMountForced", "", new StandardForcedUnmountPlacementModelParams(target));
		});
	}

	public virtual void UnMount(Mount mount, bool force = false)
	{
		// The field is cleared before the mount is notified, so during OnUnMounted this trigger
		// already reports nothing mounted.
		m_MountedObject = null;
		RecalcAnimation();
		mount.OnUnMounted(this);
	}

	public virtual void PlayEffects(Mount mount)
	{
	}

	public Mount GetMounted()
	{
		return m_MountedObject;
	}

	public CharacterBase GetParentCharacter()
	{
		return m_ParentCharacter;
	}

	public string GetTriggerTransformName()
	{
		return "MTrans";
	}

	public override void ResetState()
	{
		m_MountedObject = null;
	}

	public virtual Vector3 GetMountPositionOffset()
	{
		return Vector3.zero;
	}

	public override StateMicroSaveData GetState()
	{
		// Only an empty marker is saved while something is mounted. The mount itself is recovered
		// from the child transforms in ApplyState.
		if (m_MountedObject != null)
		{
			return new StateMicroSaveData();
		}
		return null;
	}

	public override void ApplyState(StateMicroSaveData data)
	{
		// Unlike PostLoad, this skips CanMount and mounts each child Mount it finds. When there
		// are several, the last one stays recorded.
		foreach (Transform childTransform in GameObjectHelper.GetChildTransforms(base.transform))
		{
			Mount component = childTransform.GetComponent<Mount>();
			if (component != null)
			{
				MountSilent(component);
				component.OnMountedSilent(this);
			}
		}
	}

	public override void PostLoad()
	{
		base.PostLoad();
		foreach (Transform childTransform in GameObjectHelper.GetChildTransforms(base.transform))
		{
			StaticRun(childTransform, delegate(Mount m)
			{
				if (CanMount(m))
				{
					MountSilent(m);
					m.OnMountedSilent(this);
				}
			});
		}
	}

	public virtual void RecalcAnimation()
	{
	}
}
