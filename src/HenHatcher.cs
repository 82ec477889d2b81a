/*
 * Coroutine that starts the linked hen's character build, passing this object's Animator.
 */
using System.Collections;
using UnityEngine;

public class HenHatcher : InteractableObject
{
    [SerializeField]
    protected HatchingHen m_Hen;

    IEnumerator HatchEgg()
    {
        StartCoroutine(m_Hen.BuildCharacterMethod( GetComponent<Animator>()));
        yield return null;
       
    }


}
