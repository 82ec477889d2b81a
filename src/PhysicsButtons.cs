using UnityEngine;

/// <summary>
/// Holds the bodies of the buttons placed in the world at the screen's edges; before a touch is tested they
/// take their places again, as the camera may have moved.
/// </summary>
public class PhysicsButtons : AdvancedMonoBehaviour
{
    public static PhysicsButtons Instance;

    protected void Awake()
    {
        InstanceStart(ref Instance);
    }

    protected void OnDestroy()
    {
        InstanceStop(ref Instance);
    }

    public void RefreshButtons()
    {
        RunChilds<PhysicsBody>(b => b.Refresh(), false);
    }
}
