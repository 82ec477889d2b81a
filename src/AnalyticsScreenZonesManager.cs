/*
 * Reports which gameplay zone sits at the centre of the screen. Every 25th physics step while the
 * app has focus, it casts a ray from the camera's screen-centre point against the Layer mask. If
 * the hit collider carries a GamePlayZone, it sends the world name joined to the zone name to
 * AnalyticsManager. GamePlayZone objects add themselves through Register in their Start, which
 * relies on Instance having been set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsScreenZonesManager : AdvancedMonoBehaviour
{
    public GameObject GameCamera;
    public LayerMask Layer;
    public static AnalyticsScreenZonesManager Instance;

    protected Camera m_Camera;
    protected float m_LastTime;
    protected int m_Iterations;
    protected List<GamePlayZone> m_Zones = new List<GamePlayZone>();

    void Awake()
    {
        InstanceStart<AnalyticsScreenZonesManager>(ref Instance);
    }

    protected void OnDestroy()
    {
        InstanceStop<AnalyticsScreenZonesManager>(ref Instance);
    }

    public override void Start()
    {
        if (GameCamera != null)
        {
            m_Camera = GameCamera.GetComponent<Camera>();
        }
        m_LastTime = Time.realtimeSinceStartup;
    }

    private void FixedUpdate()
    {
        if (Application.isFocused)
        {
            m_Iterations += 1;
            // Throttles the probe, so at Unity's default fixed timestep of 0.02 s it runs about
            // every half second.
            if (m_Iterations % 25 == 0)
            {
                if (m_Camera != null && m_Camera.enabled)
                {
                    if (World.Instance != null)
                    {
                        // Only the origin of the screen-centre ray is kept. A new ray is then cast
                        // from it along +z, with 100 as the maximum distance.
                        var hitPoint = m_Camera.ScreenPointToRay(new Vector2(Screen.width / 2f, Screen.height / 2f)).origin;
                        var goHitPoint = Physics2D.GetRayIntersection(new Ray(hitPoint, new Vector3(0, 0, 1000)), 100, Layer);

                        if (goHitPoint.collider != null)
                        {
                            var zone = goHitPoint.collider.GetComponent<GamePlayZone>();
                            if (zone != null)
                            {
                                var name = World.Instance.GetWorld();
                                // An empty world name skips reporting, so a screen named just "-"
                                // plus the zone name is never sent.
                                if (name != string.Empty)
                                {
                                    AnalyticsManager.Instance.SetScreen(name + "-" + zone.zoneName);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void Register(GamePlayZone z)
    {
        m_Zones.Add(z);
    }
}
