using UnityEngine;

/// <summary>
/// Analytics manager that initializes Firebase itself at start when the game's services are on.
/// </summary>
public class AnalyticsManagerUserInitialization : AnalyticsManager
{
    public override void Start()
    {
        if (App.Instance != null && App.Instance.Services)
        {
            InitializeFirebase();
        }
    }
}
