/*
 * Helpers that list a transform's direct children and collect T components from a hierarchy,
 * skipping branches whose root carries TE. GetChildTransforms returns null rather than an empty
 * array for null input.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static class GOFinder
{
    public static Transform[] GetChildTransforms(GameObject o)
    {
        if (o != null)
        {
            return GetChildTransforms(o.transform);
        }
        else
        {
            return null;
        }
    }

    public static Transform[] GetChildTransforms(Transform t)
    {
        if (t == null)
        {
            return null;
        }
        else
        {
            return t.Cast<Transform>().ToArray();
        }
    }

    public static List<T> FindComponentsWithTreeException<T, TE>(Transform t)
    {
        var l = new List<T>();
        FindComponentsWithTreeExceptionReq<T, TE>(t, l);
        return l;
    }

    /// <summary>
    /// Depth-first search. t itself is always checked, even if it has TE. A child carrying TE is
    /// skipped together with all of its descendants. t must not be null.
    /// </summary>
    public static void FindComponentsWithTreeExceptionReq<T, TE>(Transform t, List<T> result)
    {
        var g = t.GetComponent<T>();
        if (g != null)
        {
            result.Add(g);
        }
        var ch = GetChildTransforms(t);
        foreach (var item in ch)
        {
            if (item.GetComponent<TE>() == null)
            {
                FindComponentsWithTreeExceptionReq<T, TE>(item, result);
            }
        }
    }
}
