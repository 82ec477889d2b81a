/*
 * Attaches a character to the ground drill. Snapping switches the drill to its working gravity
 * model, disables the snapper's physics body and resumes both drill sounds. Releasing reverses
 * this and sends the drill to PostDrag. While a snapper is attached, a coroutine moves the snap
 * transforms every frame to match the character's hand height.
 */
using System.Collections;
using UnityEngine;

public class DrillCharacterSnapperHolder : SnapperHolderAnimation
{
    [SerializeField] protected Vector3 m_Displacement;
    [SerializeField] protected PhysicsBody m_SnapperBody;
    [SerializeField] protected GroundDrill m_GroundDrill;

    /// <summary>
    /// Reports that no snapper can snap to this holder.
    /// </summary>
    public override bool CanSnap(Snapper snapper)
    {
        return false;
    }

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);
            
        this.Run<BehaviourModelBase>(s =>
        {
            s.CreatePlacementModel("DrillGravity", string.Empty);
        });

        StartSync();

        // The enable key is this instance's hash, so Release passes the same key to undo it.
        m_SnapperBody.EnableBy(false, this.GetHashCode().ToString());

        m_GroundDrill.GetDrillAudio()?.Pause(false);
        m_GroundDrill.GetDrillSmashLoopAudio()?.Pause(false);
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);

        m_SnapperBody.EnableBy(true, this.GetHashCode().ToString());

        m_GroundDrill.GetDrillAudio()?.Pause(true);
        m_GroundDrill.GetDrillSmashLoopAudio()?.Pause(true);

        this.Run<BehaviourModelBase>(s =>
        {
            s.CreatePlacementModel("PostDrag", string.Empty);
        });
    }

    /// <summary>
    /// Coroutines stop when the object is disabled, so the sync loop is restarted here if a
    /// character is still attached.
    /// </summary>
    protected void OnEnable()
    {
        if (this.GetAnySnappedSnapper() != null)
        {
            this.StartSync();
        }
    }

    protected void StartSync()
    {
        // Stopping first keeps a single sync loop running.
        this.StopAllCoroutines();

        this.StartCoroutine(this.SyncMethod());
    }

    protected IEnumerator SyncMethod()
    {
        while (true)
        {
            var snapper = this.GetAnySnappedSnapper();

            if (snapper != null)
            {
                snapper.GetParentObject().Run<CharacterScelet>(s =>
                {
                    Vector3 t1 = s.m_LeftTrigger.transform.position;
                    // Height of the character above its left trigger. For example, a character at
                    // y 1.0 and a trigger at y 0.4 give 0.6, so each snap transform sits at (0,
                    // 0.6, 0) plus the displacement.
                    float nest = snapper.GetParentObject().transform.position.y - t1.y;
                    foreach (var tr in m_SnapTransforms)
                    {
                        tr.localPosition = new Vector3(0f, nest, 0f) + m_Displacement;
                    }
                });
                
            }
            yield return null;
        }
    }
}
