/*
 * Defines draggable objects and the physics probes run while one is dragged. DataDynamicObject
 * holds the pick and drop sounds, read through Parameters. DynamicObject registers with
 * DynamicObjectsRegistrator from Awake. On press it creates a zone for each of its three
 * DynamicSimulationEntity instances, and on each stay it moves them to the pointer. On release it
 * checks interaction blocks and static interactions, then stops the simulations. Each entity pairs
 * a source body type on the dragged object with a target body type, and keeps its broadphase zone
 * only while some source body is tracking.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Sirenix.OdinInspector;

[CreateAssetMenu(fileName = "Dynamic Object Data", menuName = "GamePlay/Dynamic Object", order = 1)]
public class DataDynamicObject : DataObject
{
	[FoldoutGroup("Sounds")]
	public SoundType m_PickedSound = new SoundType(PickSounds.Pick);
	[FoldoutGroup("Sounds")]
	public SoundType m_DropedSound = new SoundType(DropSounds.Drop);
}

public class DynamicSimulationEntity
{
	protected float m_Range;
	protected PhysicsBodyType m_Targets;
	protected PhysicsBodyType m_Source;
	protected PhysicsSimulationZone m_SimulationZone;

	public DynamicSimulationEntity(PhysicsBodyType targets, PhysicsBodyType source, float range)
	{
		m_Targets = targets;
		m_Source = source;
		m_Range = range;
	}

	public void Create(Vector2 mousePosition, DynamicObject parent)
	{
		// The zone is added before the sources are counted. If no child body has type m_Source it
		// is removed again, and Update and Stop then do nothing.
		m_SimulationZone = PhysicsBroadphase.Instance.AddSimulationZone(new PhysicsSimulationZone(mousePosition, m_Range, m_Targets));

		int count = 0;

		parent.RunChilds<PhysicsBody>
			(
				delegate (PhysicsBody b)
				{
					if (b.GetBodyType() == m_Source)
					{
						b.StartCollisionTracking(m_Targets);
						++count;
					}
				}
			);

		if (count == 0)
			Clear();
	}

	public void Clear()
	{
		if (m_SimulationZone != null)
		{
			// The null check lets Clear run even when no broadphase instance exists, for example
			// from OnDestroy. The zone reference is dropped either way.
			if (PhysicsBroadphase.Instance != null)
			{
				PhysicsBroadphase.Instance.RemoveSimulationZone(m_SimulationZone);
			}
				
			m_SimulationZone = null;
		}
	}

	public void Update(Vector2 mousePosition)
	{
		if (m_SimulationZone != null)
		{
			// The zone is removed before its position changes and added again afterwards, so the
			// broadphase never holds it while it moves.
			PhysicsBroadphase.Instance.RemoveSimulationZone(m_SimulationZone);
			m_SimulationZone.SetPosition(mousePosition);
			PhysicsBroadphase.Instance.AddSimulationZone(m_SimulationZone);
		}
	}

	public void Stop(Vector2 mousePosition, DynamicObject parent)
	{
		if (m_SimulationZone != null)
		{
			Clear();

			AdvancedMonoBehaviour.StaticRunChilds<PhysicsBody>
			(
				parent.transform,
				delegate (PhysicsBody b)
				{
					// Only source-type bodies stop tracking, mirroring the ones Create started.
					if (b.GetBodyType() == m_Source)
						b.StopCollisionTracking();
				},
				true
			);
		}
	}
}

public class DynamicObject : ObjectBase
{
	[SerializeField]
	protected Vector3 m_IdleRotation = Vector3.zero;
	[SerializeField]
	protected Vector3 m_DragRotation = Vector3.zero;
	[SerializeField]
	protected bool m_UniqueObject;
	[SerializeField]
	public Vector3 m_PiskOffset = new Vector3(0f, -0.6f, 0f);
	[SerializeField]
	public float m_MoveSpeed = 30f;
	[SerializeField]
	public bool m_CanRecycle = false;
	[SerializeField]
	public bool m_CentriseOnPick = false;
	[SerializeField]
	public LayerMask m_CollisionMask = (LayerMask)(-2147450880);

	protected List<DynamicSimulationEntity> m_DynamicSimulations = new List<DynamicSimulationEntity>();
	/// <summary>
	/// This flag makes Enable and Disable register and unregister at most once each.
	/// </summary>
	protected bool m_Registered = false;

	protected override void Awake()
	{
		base.Awake();
		
		Enable();

		// The three pairs are dynamic interactions against each other, sharpening edges against
		// sharpeners, and lawn movers against lawns, each with radius 3.
		m_DynamicSimulations.Add(new DynamicSimulationEntity(PhysicsBodyType.DynamicInteraction, PhysicsBodyType.DynamicInteraction, 3f));
		m_DynamicSimulations.Add(new DynamicSimulationEntity(PhysicsBodyType.Sharpener, PhysicsBodyType.SharpeningEdge, 3f));
		m_DynamicSimulations.Add(new DynamicSimulationEntity(PhysicsBodyType.Lawn, PhysicsBodyType.LawnMover, 3f));
	}

	public override void SetId(string id)
	{
		// Unregistering before the id change and re-registering afterwards keeps the registration
		// around the rename. An object that was not registered stays unregistered.
		bool wasRegistered = m_Registered;

		Disable();
		base.SetId (id);
		if (wasRegistered)
		{
			Enable();
		}
	}

	public void Enable()
	{
		if (!m_Registered)
		{
			// Enable dereferences RegisterManager.Instance directly. Disable checks it for null
			// because Disable also runs from OnDestroy.
			RegisterManager.Instance.GetComponent<DynamicObjectsRegistrator>().Register(this);
			m_Registered = true;
		}
	}

	public void Disable()
	{
		if (m_Registered)
		{
			if (RegisterManager.Instance != null)
			{
				RegisterManager.Instance.GetComponent<DynamicObjectsRegistrator>().Unregister(this);
			}

			m_Registered = false;
		}
	}

	protected override void OnDestroy()
	{
		Disable();

		// Each zone is removed so none stays in the broadphase after destruction.
		foreach (var dynamicSimulationEntity in m_DynamicSimulations)
		{
			dynamicSimulationEntity.Clear();
		}
	}

	public Vector3 GetIdleRotation()
	{
		return m_IdleRotation;
	}

	public Vector3 GetDragRotation()
	{
		return m_DragRotation;
	}

	public int GetMask()
	{
		return (int)m_CollisionMask;
	}

	public override void ActionDown(Vector3 mousePosition, int index)
	{
		base.ActionDown(mousePosition, index);
		// The press goes to MovingObject first, then each simulation opens a zone at the pointer.
		Run<MovingObject>(m => m.ActionDown(mousePosition));

		foreach (var dynamicSimulationEntity in m_DynamicSimulations)
		{
			dynamicSimulationEntity.Create(mousePosition, this);
		}
	}
		
	public override void ActionStay(Vector3 mousePosition)
	{
		base.ActionStay(mousePosition);

		foreach (var dynamicSimulationEntity in m_DynamicSimulations)
		{
			dynamicSimulationEntity.Update(mousePosition);
		}
	}

	public override void ActionUp(Vector3 mousePosition)
	{
		// Blocks are probed before base.ActionUp and MovingObject.ActionUp run, from the position
		// the object has at that moment.
		ActionUpBlocks ();

		base.ActionUp (mousePosition);
		Run<MovingObject>(m => m.ActionUp(mousePosition));

		// Static interactions are probed in a 1.5 radius around the release point, then all three
		// simulations stop.
		ActionUpInteraction(PhysicsBodyType.StaticInteraction, mousePosition, 1.5f);

		foreach (var dynamicSimulationEntity in m_DynamicSimulations)
		{
			dynamicSimulationEntity.Stop(mousePosition, this);
		}
	}

	protected void ActionUpBlocks()
	{
		// The probe point is the position plus every ObjectBottom offset, with z dropped. For
		// example, position (2, 3) with offset (0, -0.5) probes (2, 2.5).
		Vector2 position = transform.position;

		this.Run<ObjectBottom> (delegate(ObjectBottom b) {
			position += (Vector2)b.GetOffset();
		});

		// The ray is cast while a temporary radius-2 InteractionBlock zone is in place. Its hits
		// are copied into a new list before the zone is removed.
		PhysicsSimulationZone zone = PhysicsBroadphase.Instance.AddSimulationZone(new PhysicsSimulationZone (position, 2f, PhysicsBodyType.InteractionBlock));
		List<PhysicsBody> collisions = new List<PhysicsBody>();
		collisions.AddRange(PhysicsBroadphase.Instance.Ray (position, PhysicsBodyType.InteractionBlock).ToArray ());
		PhysicsBroadphase.Instance.RemoveSimulationZone (zone);

		foreach (var collision in collisions)
		{
			// Each hit block is added as an interaction with this object at the block's z.
			AddInteraction (this, collision, null, collision.transform.position.z);
		}
	}

	protected void ActionUpInteraction(PhysicsBodyType type, Vector2 position, float radius)
	{
		PhysicsSimulationZone simulationZone = null;

		this.RunChilds<PhysicsBody>(
			delegate (PhysicsBody c) {
				Transform root = c.GetRoot().transform;
				// Only enabled bodies of the given type whose root is this object qualify, so
				// bodies of nested objects are skipped.
				if (c.GetBodyType() == type && root == transform && c.IsEnabled())
				{
					// The zone is created for the first qualifying body and shared by the rest. If
					// no body qualifies, no zone is added.
					if (simulationZone == null)
						simulationZone = PhysicsBroadphase.Instance.AddSimulationZone(new PhysicsSimulationZone(position, radius, type));

					List<PhysicsBody> collisions = PhysicsBroadphase.Instance.GetCollisionsList(c, type);


					if (collisions.Count > 0)
					{
						// Hits are handled in ascending z. Each pair is notified both ways: the
						// hit's root gets this body with true, and this object gets the hit with
						// false.
						collisions.Sort(
							delegate(PhysicsBody e1, PhysicsBody e2)
							{
								return e1.transform.position.z.CompareTo(e2.transform.position.z);
							}
						);

						foreach (var collision in collisions)
						{
							AdvancedMonoBehaviour.StaticRun<InteractableObject>(collision.GetRoot().transform, delegate(InteractableObject o) { o.ColliderInteractsOnActionUp(c, true); });
							AdvancedMonoBehaviour.StaticRun<InteractableObject>(root, delegate(InteractableObject o) { o.ColliderInteractsOnActionUp(collision, false); });
						}
					}
				}
			}
		);

		if (simulationZone != null)
		{
			PhysicsBroadphase.Instance.RemoveSimulationZone(simulationZone);
		}

	}

	public void PickSound()
	{
		// The sound plays attached to this transform, with the type taken from the
		// DataDynamicObject parameters.
		SoundManager.Instance.CreateAudio(Parameters().m_PickedSound.m_SoundEnum, 0f, false, transform);
	}

	public void DropSound()
	{
		SoundManager.Instance.CreateAudio(Parameters().m_DropedSound.m_SoundEnum, 0f, false, transform);
	}

	public Vector3 GetPickOffset()
	{
		return m_PiskOffset;
	}

	public virtual float GetDragSpeed()
	{
		return m_MoveSpeed;
	}

	public bool MustLockPickPosition()
	{
		return m_CentriseOnPick;
	}

        public bool CanRecycle()
        {
                return m_CanRecycle;
        }

        public DataDynamicObject Parameters()
        {
                return GetConvertedParameters<DataDynamicObject>();
        }
}
