/*
 * On every enable, moves the first clip of the attached Animation to a random point within its
 * length, so copies of the object do not play in step.
 */
using UnityEngine;
using System.Linq;
public class AnimationRandomStart : MonoBehaviour
{
    private Animation anim;

    private void OnEnable()
    {
        anim = GetComponent<Animation>();
        AnimationState state = anim.Cast<AnimationState>().First();
        state.time = Random.Range(0, state.length);
    }
}
