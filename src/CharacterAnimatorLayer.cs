// Animator layers of a character, in the order of the animator's layers (see CharacterAnimatorBase).
public enum CharacterAnimatorLayer
{
    Base,
    StartTransition,
    LeftArm,
    RightArm,
    DragTransition,
    Dragging,
    Distortion,
    MaxCharacterAnimatorLayer
}
