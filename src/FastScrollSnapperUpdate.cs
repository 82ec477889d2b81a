/*
 * At start, gives every ScrollingSH among the direct children this object's standard and cut-out
 * materials, so one pair is set in one place. Deeper descendants are not visited.
 */
using UnityEngine;

public class FastScrollSnapperUpdate : MonoBehaviour
{
    public Material m_StandardMaterial;
    public Material m_CutOutMaterial;

    void Start ()
    {
        var stack = GOFinder.GetChildTransforms(transform);
        foreach (var item in stack)
        {
            var scrollingSH = item.GetComponent<ScrollingSH>();
            if (scrollingSH != null)
            {
                scrollingSH.m_CutOutMaterial = m_CutOutMaterial;
                scrollingSH.m_StandardMaterial = m_StandardMaterial;
            }
        }
    }
}
