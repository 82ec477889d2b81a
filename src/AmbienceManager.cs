using UnityEngine;

/// <summary>
/// Manager.
/// </summary>
public class AmbienceManager : AdvancedMonoBehaviour
{
	public static AmbienceManager Instance;

	/// <summary>
	/// Sound volume.
	/// </summary>
	[SerializeField] protected AmbienceRecord[] m_Volumes;

    /// <summary>
    /// Ambience volume mul.
    /// </summary>
    [SerializeField] protected float m_AmbienceVolumeMul = 1.0f;

    public void Awake() {
        this.InstanceStart(ref Instance);
    }
	

	protected void OnDestroy()
	{
        this.InstanceStop(ref Instance);
    }

	/// <summary>
	/// Gets the volume.
	/// </summary>
	/// <returns>The volume.</returns>
	/// <param name="s">Key</param>
	public float GetVolume(string s)
	{
		foreach (AmbienceRecord elem in m_Volumes) {
			if (elem.Key == s) {
				return elem.Volume * m_AmbienceVolumeMul;
			}
		}
		return 0.15f;
	}
}
