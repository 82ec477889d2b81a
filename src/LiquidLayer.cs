/*
 * Names a liquid band bounded by MinY and MaxY, and is serializable so Unity can store it as a
 * field.
 */
using System;

[Serializable]
public struct LiquidLayer
{
    public string name;
    public float MinY;
    public float MaxY;
}
