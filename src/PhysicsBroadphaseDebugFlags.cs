/*
 * Pairs a physics body type with an on/off flag for broadphase debugging, serializable for Unity
 * fields.
 */
using System;

[Serializable]
public struct PhysicsBroadphaseDebugFlags
{
    public PhysicsBodyType Type;
    public bool Enable;
}
