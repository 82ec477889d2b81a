/*
 * Parents the mount under the target's "Eyes" child, ignoring the character argument, and takes
 * its height from the sibling "EyesOpen". SetParent must therefore run before ApplyMountVisual.
 */
using UnityEngine;

public class GlassesMount : Mount 
{
	public override void SetParent(Transform t, CharacterStanding character)
	{
		transform.SetParent (t.Find("Eyes"));
	}

    public override void ApplyMountVisual(CharacterTrigger ct)
    {
        transform.localEulerAngles = m_Parameters.m_Rotation;
        transform.localScale = m_Parameters.m_Scale;
        transform.localPosition = new Vector3(m_Parameters.m_Position.x, transform.parent.Find("EyesOpen").localPosition.y , m_Parameters.m_Position.z);

        EnableColliders(false);
    }
}
