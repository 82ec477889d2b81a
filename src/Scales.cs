using UnityEngine;

/// <summary>
/// A two-plate balance. It accepts only non-character objects whose bottom width is at most
/// m_AcceptableWidth. After a snap, a release, a plate press or a load, CalculateScalesPosition
/// picks Up, Mid or Down. Pressing a side wins first. Otherwise a single loaded side sinks, and two
/// loaded sides compare pseudo-weights. PlayAnimation plays the clip from the current position to
/// the target, or the reverse clip backwards, and fast mode jumps straight to the final pose
/// without sound.
/// </summary>
public class Scales : DiamondSnapperHolder {

    [SerializeField] protected Animation m_Animation;
    [SerializeField] protected float m_AcceptableWidth;
    [SerializeField] protected InteractableObject m_LeftSide;
    [SerializeField] protected InteractableObject m_RightSide;

    protected override bool CanSnapOnlyObjectTest(Snapper snapper) {
        if(snapper.GetParentObject().GetComponent<CharacterBase>() != null) { return false; }
        return snapper.GetParentObject().GetComponent<ObjectBottom>().GetWidth() <= m_AcceptableWidth;
    }
    public override void Snap(Snapper snapper) {
        base.Snap(snapper);
        CalculateScalesPosition();
    }
    public override void Release(Snapper snapper) {
        base.Release(snapper);
        CalculateScalesPosition();
    }

    private void PlayAnimation(Position pos, bool fast = false)
    {
        float dir = 1;
        float norm = 0;
        // For example, going from Mid to Down looks for "ScalesMidDown". If that is missing, it
        // plays "ScalesDownMid" at speed -1, starting from its end.
        var newClip = m_Animation.GetClip("Scales" + m_CurrentPosition + pos);
        if (newClip == null)
        {
            newClip = m_Animation.GetClip("Scales" + pos + m_CurrentPosition);
            dir = -1;
            norm = 1;
        }
        if (newClip == null)
        {
            // With neither clip, m_CurrentPosition stays unchanged.
            return;
        }
        m_Animation.clip = newClip;
        m_Animation[newClip.name].speed = dir;
        m_Animation[newClip.name].normalizedTime = norm;
        m_CurrentPosition = pos;
        // Fast mode freezes at speed 0 on the target pose: the end of a forward clip, or the start
        // of a reversed one.
        if(fast) {
            m_Animation[newClip.name].speed = 0;
            m_Animation[newClip.name].normalizedTime = 1 - norm;
        }
        m_Animation.Play(newClip.name);
        if(!fast) {
            SoundManager.Instance.CreateAudio(Random.Range(0, 100) % 2 == 0 ? MountainSounds.Floor1.Scales1 : MountainSounds.Floor1.Scales2, 0, false, transform, true);
        }
    }

    /// <summary>
    /// The current position names the starting half of the next clip, and it starts at Mid.
    /// </summary>
    Position m_CurrentPosition = Position.Mid;
    public enum Position {
        Up, Mid, Down
    }
    
    public void CalculateScalesPosition(bool fast = false) {
        var snappers = GetSnappedSnappers();


        // Slot 0 is the left plate and slot 1 the right plate.
        Snapper left = snappers[0];
        Snapper right = snappers[1];

		// A pressed side overrides whatever the plates hold.
		if (m_LeftSide.IsPressed())
		{
			PlayAnimation(Position.Down, fast);
			return;
		}
		if (m_RightSide.IsPressed())
		{
			PlayAnimation(Position.Up, fast);
			return;
		}

		if (left != null && right == null) {
            PlayAnimation(Position.Down, fast);
            return;
        }
        if(left == null && right != null) {
            PlayAnimation(Position.Up, fast);
            return;
        }
        if(left == null && right == null) {
            PlayAnimation(Position.Mid, fast);
            return;
        }

        if(left != null && right != null) {
            // A weight is the truncated id's hash modulo 10, made non-negative, so 0 to 9.
            // Diamonds add their size as an int. For example, left 3+2=5 against right 4 gives
            // Down.
            int leftWeight = Mathf.Abs(RegistratorNamesAndIds.TruncateId(left.GetParentObject().GetId()).GetHashCode() % 10);
            int rightWeight = Mathf.Abs(RegistratorNamesAndIds.TruncateId(right.GetParentObject().GetId()).GetHashCode() % 10);
            left.GetParentObject().Run<Diamond>((d) => { leftWeight += (int)d.GetSize(); });
            right.GetParentObject().Run<Diamond>((d) => { rightWeight += (int)d.GetSize(); });
            Position pos = Position.Mid;
            // Equal weights leave the scales at Mid.
            if(leftWeight > rightWeight) { pos = Position.Down; }
            if(leftWeight < rightWeight) { pos = Position.Up; }

            PlayAnimation(pos, fast);
            return;
        }
    }

    public override void PostLoad() {
        base.PostLoad();
        // Fast mode restores the loaded pose without animating or playing a sound.
        CalculateScalesPosition(true);
    }
}
