/*
 * Base for objects a VerletSystem saves. Each object is located by its transform path below the
 * system and its index among the VerletObject components on its GameObject.
 */
using System;
using UnityEngine;

public class VerletObject : AdvancedMonoBehaviour
{
    public virtual string Save()
    {
        return string.Empty;
    }

    public virtual void Load(string e)
    {

    }

    public void BaseSave(VerletSaveEntity d, string state)
    {
        d.SequenceIndex = GetSequenceIndex();
        d.Path = GetPath();
        d.State = state;
    }

    /// <summary>
    /// The path stops at the first transform holding a VerletSystem and leaves that transform out,
    /// so a node "3" under "Rope" gives "Rope/3".
    /// </summary>
    public string GetPath()
    {
        string path = "";
        Transform tf = transform;

        while (tf != null)
        {
            if (tf.GetComponent<VerletSystem>() != null)
            {
                break;
            }

            path = "/" + tf.name + path;
            tf = tf.parent;
        }

        if (path.StartsWith("/"))
        {
            path = path.Substring(1, path.Length - 1);
        }

        return path;
    }

    /// <summary>
    /// A component not found among the object's VerletObjects returns int.MinValue, which Load
    /// rejects as a negative index.
    /// </summary>
    public int GetSequenceIndex()
    {
        Component[] c = GetComponents(typeof(VerletObject));

        for (int idx = 0; idx < c.Length; ++idx)
        {
            if (c[idx] == this)
            {
                return idx;
            }
        }

        return int.MinValue;
    }
}
