/*
 * Base holder that owns a list of snap transforms. Each one is a slot whose first child carrying a
 * Snapper counts as its occupant. CanSnap filters candidates, GetFreeSpotIndex picks a slot, and
 * Snap hands the snapper that slot's transform and then runs the SnapSilent hook, which subclasses
 * extend. PostLoad replays that hook for occupants restored on load, and Release or the forced
 * variants undo a snap. Accepted tags and names, the sound and the particles come from
 * DataSnapperHolder via Parameters.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class SnapperHolder : InteractableObjectWithParameters
{
    /// <summary>
    /// Slots in order: index i here matches index i in GetSnappedSnappers and in GetFreeSpotIndex.
    /// </summary>
    [SerializeField] protected List<Transform> m_SnapTransforms;
    [SerializeField] protected string m_SnapTransformName;
    /// <summary>
    /// Holders that block this one: while any of them holds a snapper, CanSnap refuses.
    /// </summary>
    [SerializeField] protected SnapperHolder[] m_ConcurentSnapperHolders;

    /// <summary>
    /// When true and a snapper is given, GetFreeSpotIndex picks the nearest empty slot instead of
    /// the first one.
    /// </summary>
    [SerializeField] protected bool m_SnapToClosest = true;

    public void SetSnapTransforms(List<Transform> l)
    {
        m_SnapTransforms = l;
    }

    public virtual bool CanSnap(Snapper snapper)
    {
        if (!snapper.CanBeSnapped(this)) return false;
        if (snapper.GetSnapperHolder() != null) return false;
        if (!CanSnapOnlyObjectTest(snapper)) return false;

        // Called without a snapper, so this only checks that some slot is empty, not which one.
        if (GetFreeSpotIndex() == -1) return false;
        // Refuses a snapper whose object contains this holder's object, so an object cannot snap
        // onto itself or onto one of its own children.
        if (GetParentObject().transform.IsChildOf(snapper.GetParentObject().transform)) return false;
        foreach (SnapperHolder concurentSnapperHolder in m_ConcurentSnapperHolders)
        {
            if (concurentSnapperHolder.GetAnySnappedSnapper() != null)
                return false;
        }

        bool holded = false;
        // Any other holder reached through Run that already holds something also blocks this one.
        this.Run<SnapperHolder>((SnapperHolder s) =>
            {
                if (s != this && s.GetAnySnappedSnapper() != null)
                    holded = true;
            });
        if (holded) return false;

        return true;
    }

    protected virtual bool CanSnapOnlyObjectTest(Snapper snapper)
    {
        // The snapper's name is passed through TruncateId before it is matched against the names
        // list.
        return Parameters().m_SnapTags.Contains(snapper.tag) || Parameters().m_SnapNames.Contains(RegistratorNamesAndIds.TruncateId(snapper.name));
    }

    public virtual int GetFreeSpotIndex(Snapper snapper = null)
    {
        int selectedIndex = -1;

        List<Snapper> snappers = GetSnappedSnappers();

        if (m_SnapToClosest && snapper != null)
        {
            Vector2 pos = snapper.transform.position;
            float minDistance = float.MaxValue;
            for (int i = 0; i < snappers.Count; i++)
            {
                if (snappers[i] == null)
                {
                    // Distance is measured in 2D, so z is ignored. A snapper at (0,0) with empty
                    // slots at (3,4) and (1,0) gets distances 5 and 1, so the second slot wins. On
                    // a tie the strict comparison keeps the earlier slot.
                    float d = Vector2.Distance(pos, m_SnapTransforms[i].position);
                    if (d < minDistance)
                    {
                        selectedIndex = i;
                        minDistance = d;
                    }
                }
            }
        }
        else
        {
            // Takes the first empty slot, and returns -1 when every slot is occupied.
            for (int i = 0; i < snappers.Count; i++)
            {
                if (snappers[i] == null)
                {
                    selectedIndex = i;
                    break;
                }
            }
        }
        return selectedIndex;
    }

    public virtual void PlayEffects(Snapper snapper)
    {
        PlayDefaultSound(snapper.transform);
        PlayDefaultParticles(snapper.transform);
    }

    protected virtual AudioElement PlayDefaultSound(Transform snapper)
    {
        if (Parameters().m_SnapSound.m_SoundEnum != CastleSounds.Null)
            return SoundManager.Instance.CreateAudio(Parameters().m_SnapSound.m_SoundEnum, 0f, false, transform, true, null);
        return null;
    }

    protected virtual GameObject PlayDefaultParticles(Transform snapper)
    {
        if (Parameters().m_Effect != ParticleType.Null)
            return ParticleManager.CreateEffect(Parameters().m_Effect, snapper.position - Vector3.forward, 2f);
        return null;
    }

    public virtual void Release(Snapper snapper)
    {
        snapper.OnReleased(this);
    }

    protected virtual void ForcedRelease(Snapper snapper)
    {
        // Releases first, then asks the snapper's object to run a PostDrag placement from where it
        // currently stands.
        this.Release(snapper);
        snapper.GetParentObject().Run<BehaviourModelBase>((BehaviourModelBase m) =>
            {
                m.UnLockForced();
                m.CreatePlacementModel("PostDrag", string.Empty, new StandardForcedUnmountPlacementModelParams((Vector3)snapper.GetParentObject().transform.position));
            });
    }

    public Transform GetSnapTransform(int index)
    {
        return m_SnapTransforms[index];
    }

    public List<Transform> GetSnapTransforms()
    {
        return m_SnapTransforms;
    }

    public virtual void Snap(Snapper snapper)
    {
        int index = GetFreeSpotIndex(snapper);
        // Callers are expected to pass CanSnap first: with no free slot the index is -1 and this
        // indexing throws.
        snapper.OnSnapped(this, m_SnapTransforms[index]);
        SnapSilent(snapper);
    }

    /// <summary>
    /// Hook run after a live snap and again for each occupant on PostLoad. Subclasses put per-snap
    /// state here so it is restored on both paths.
    /// </summary>
    protected virtual void SnapSilent(Snapper snapper)
    {
    }

    public DataSnapperHolder Parameters()
    {
        return this.GetConvertedParameters<DataSnapperHolder>();
    }


    public override void PostLoad()
    {
        List<Snapper> snappersToSolve = GetSnappedSnappers();
        // Slots are visited from last to first. Each occupant is re-attached silently, gets the
        // SnapSilent hook, then runs its own PostLoad.
        for (int i = snappersToSolve.Count - 1; i >= 0 ; i--)
        {
            if (snappersToSolve[i] != null)
            {
                Snapper snapper = snappersToSolve[i].GetComponent<Snapper>();
                snapper.OnSnappedSilent(this);
                SnapSilent(snapper);
                snapper.PostLoad();
            }
        }
    }

    public List<Snapper> GetSnappedSnappers()
    {
        List<Snapper> snappers = new List<Snapper>();
        foreach (Transform snapTransform in m_SnapTransforms)
        {
            Snapper snapper = null;
            var transforms = snapTransform.GetChildTransforms();
            // A slot whose child array is null is logged with the holder and parent names and
            // reported as empty.
            if (transforms == null)
            {
                Debug.Log(this.name + " " + this.GetParentObject().name);
            }
            else
            {
                foreach (Transform child in transforms)
                {
                    snapper = child.GetComponent<Snapper>();
                    if (snapper != null) break;
                }
            }
            // A null entry marks an empty slot, so the list has exactly one entry per snap
            // transform.
            snappers.Add(snapper);
        }
        return snappers;
    }

    public Snapper GetAnySnappedSnapper()
    {
        foreach (Transform snapTransform in m_SnapTransforms)
        {
            Transform[] transforms = snapTransform.GetChildTransforms();
            // Only a slot with exactly one child counts. The first such slot ends the search even
            // if that child has no Snapper, in which case null is returned.
            if (transforms.Length == 1)
                return transforms[0].GetComponent<Snapper>();
        }
        return null;
    }

    public virtual string GetSnapperHolderTransformName()
    {
        return m_SnapTransformName;
    }

    /// <summary>
    /// The default reports that no placement was set up here. SnapperHolderDestroy returns true
    /// after creating its own.
    /// </summary>
    public virtual bool SetPlacementOnSnap(Snapper snapper, Transform parent)
    {
        return false;
    }

    public virtual Vector3 GetSnapPosition(Snapper snapper, int freeSpot)
    {
        return snapper.GetPositionOffset(this);
    }

    public virtual Vector3 GetSnapRotation(Snapper snapper)
    {
        return snapper.GetRotationOffset(this);
    }

    public void SetSnapTransformName(string n)
    {
        m_SnapTransformName = n;
    }
    
    public void ReleaseForced()
    {
        // Unlike ForcedRelease, the PostDrag placement here gets no params. The Release override
        // of the actual holder type runs for each occupied slot.
        foreach (var snapper in this.GetSnappedSnappers())
        {
            if (snapper != null)
            {
                Release(snapper);
                snapper.Run<BehaviourModelBase>((BehaviourModelBase b) =>
                    {
                        b.UnLockForced();
                        b.CreatePlacementModel("PostDrag", string.Empty, null);
                    });
            }
        }
    }
}
