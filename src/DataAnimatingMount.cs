/*
 * Mount data asset that adds an animation-lock flag and an animation state name.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Animating Mount Data", menuName = "GamePlay/Animating Mount Object", order = 1)]
public class DataAnimatingMount : DataMount
{
    public bool m_LockingAnimation;
    public string m_AnimationStateName;
}
