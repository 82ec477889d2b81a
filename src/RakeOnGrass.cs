using UnityEngine;

/// <summary>
/// Emits rake particles only while the pointer moves. Each check compares the latest pointer
/// position with the previous one.
/// </summary>
public class RakeOnGrass : LawnMoverInteractionComponent {

    protected Vector3 m_Position;
    protected Vector3 m_NextPosition;

    public override void ActionDown(Vector3 mousePosition, int index) {
        // Setting both positions to the same value means the first check sees no movement and
        // emits nothing.
        m_NextPosition = m_Position = mousePosition;
        base.ActionDown(mousePosition, index);
    }

    public override void ActionStay(Vector3 mousePosition) {
        base.ActionStay(mousePosition);
        m_NextPosition = mousePosition;
    }

    protected override void EmitionStay(bool emit) {
        // Only x and y count, and the move must exceed 0.01. For example, a move from (0,0) to
        // (0.005,0) turns emission off.
        if(Vector2.Distance(m_NextPosition, m_Position) > 0.01f) {
            Emit(emit);
        } else {
            Emit(false);
        }
        m_Position = m_NextPosition;
    }

    protected override void Emit(bool e) {
        EmitParticles(e);
    }
}
