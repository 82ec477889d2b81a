/*
 * Spawns a bat only when the linked HidingBat has one inside. It clears that flag, creates the
 * object, forces it down under the current finger, and plays appearing particles and a fly-out
 * sound; otherwise it returns null.
 */
using UnityEngine;

public class HidingBatInstantiator : ObjectInstanceCreator
{
	[SerializeField]
	protected HidingBat m_Bat;

	protected override GameObject CreateObjectInstance (Vector3 mousePosition, int fingerIndex)
	{
		if (m_Bat.HasBat ()) {
			m_Bat.SetBatInside (false);
			GameObject result = base.CreateObjectInstance (mousePosition, fingerIndex);
			InputProcess.Instance.ForceObjectDown (result,  mousePosition, fingerIndex, true);

				ParticleManager.CreateEffect (ParticleType.BatAppearing, result.transform.position, 3f);
				SoundManager.Instance.CreateAudio(CastleSounds.Floor1.BatFlyOut , 0f, false, transform, true, null );    

			return result;
		}

		return null;
	}
}
