/// <summary>
/// Roles a physics body can play, from click targets and mounts to lawn and hairs; broadphase debug
/// flags also select by this type.
/// </summary>
public enum PhysicsBodyType {
    Click,
    MountHolder,
    Mount,
    SnapperHolder,
    Snapper,
    DynamicInteraction,
    StaticInteraction,
    Others,
    Animation,
    Camera,
    Sharpener,
    SharpeningEdge,
    InteractionBlock,
    InteractionBlockInvertDirection,
    Lawn,
    LawnMover,
    Hairs
}
