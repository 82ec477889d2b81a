using UnityEngine;

/// <summary>
/// Tool that works on the lawn (lawn mower, rake): while it is held and touches lawn bodies it
/// emits its particles and, on a lawn mower, runs the mower in its moving state.
/// </summary>
public class LawnMoverInteractionComponent : InteractableObject {

    [SerializeField]
    protected ParticleSystem m_Particles;

    protected int m_LawnContacts;
    protected bool m_Moving;

    public override void ActionDown(Vector3 mousePosition, int index) {
        base.ActionDown(mousePosition, index);
        m_Moving = false;
        this.Run<LawnMower>(m => m.SetAnimationState(LawnMowerState.Pressed));
    }

    public override void ActionStay(Vector3 mousePosition) {
        base.ActionStay(mousePosition);
        EmitionStay(m_LawnContacts > 0);
    }

    public override void ActionUp(Vector3 mousePosition) {
        base.ActionUp(mousePosition);
        m_LawnContacts = 0;
        EmitParticles(false);
        this.Run<LawnMower>(m => m.SetAnimationState(LawnMowerState.Idle));
    }

    public override void ColliderEnters(PhysicsBody p) {
        base.ColliderEnters(p);
        if (p.GetBodyType() == PhysicsBodyType.Lawn) {
            ++m_LawnContacts;
        }
    }

    public override void ColliderExits(PhysicsBody p) {
        base.ColliderExits(p);
        if (p.GetBodyType() == PhysicsBodyType.Lawn && m_LawnContacts > 0) {
            --m_LawnContacts;
        }
    }

    protected virtual void EmitionStay(bool emit) {
        Emit(emit);
    }

    protected virtual void Emit(bool e) {
        EmitParticles(e);
        if (m_Moving == e) {
            return;
        }
        m_Moving = e;
        this.Run<LawnMower>(m => m.SetAnimationState(e ? LawnMowerState.PressedLawnMoving : LawnMowerState.Pressed));
    }

    protected void EmitParticles(bool e) {
        if (m_Particles != null) {
            m_Particles.EnableEmission(e);
        }
    }
}
