/*
 * Names an area and registers itself with the analytics zone manager on Start.
 */
using UnityEngine;

public class GamePlayZone : MonoBehaviour
{
    public string zoneName;

    private void Start()
    {
        AnalyticsScreenZonesManager.Instance.Register(this);
    }
}
