using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Analytics manager mock.
/// </summary>
public class AnalyticsManagerUnityLog : AnalyticsManagerUserInitialization
{

}
