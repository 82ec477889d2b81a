/*
 * Hint bubble that hides itself 4 s after each time it is shown; showing it again restarts the
 * timer.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Schema;
using UnityEngine;

public class EggHintsBubble : MonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine(HideAgain());
    }

    private IEnumerator HideAgain()
    {
        yield return new WaitForSeconds(4);
        gameObject.SetActive(false);
    }

}
