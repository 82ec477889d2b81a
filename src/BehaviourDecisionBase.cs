/*
 * Holds a set of decision-type objects keyed by their runtime type and forwards reset, save and
 * restore to each of them. Add sets the child's parent to this component before storing it, so
 * each child can reach its sibling types through Get and reach components through the parent.
 * GetState packs only the children that return a non-empty state string into the parallel Type and
 * Data lists. ApplyState looks up each child by its type-name string and hands it back its saved
 * string.
 */
using System.Collections.Generic;
using System;

public class BehaviourDecisionBase : InteractableObject
{
    /// <summary>
    /// Keyed by exact runtime type, so adding a second instance of the same type replaces the
    /// first.
    /// </summary>
    protected Dictionary<Type, DecisionTypeBase> m_Types = new Dictionary<Type, DecisionTypeBase>();

    protected void Add(DecisionTypeBase t)
    {
        t.SetParent(this);
        m_Types[t.GetType()] = t;
    }

    /// <summary>
    /// Matching keys are collected first because removing entries while enumerating Keys would
    /// invalidate the enumeration; every entry whose value is T or a subclass of T is removed.
    /// </summary>
    protected void Remove<T>() where T : DecisionTypeBase
    {
        var temp = new List<Type>();
        foreach (var t in m_Types.Keys)
        {
            if (m_Types[t] is T)
            {
                temp.Add(t);
            }
        }
        foreach (var t in temp)
        {
            m_Types.Remove(t);
        }
    }

    /// <summary>
    /// An exact type key wins; otherwise the first value assignable to T is returned, e.g.
    /// Get&lt;CentralBehaviourDecisionTypeBase&gt;() finds a registered
    /// CentralBehaviourDecisionType. Returns null when nothing matches.
    /// </summary>
    public T Get<T>() where T : DecisionTypeBase
    {
        if (!m_Types.ContainsKey(typeof(T)))
        {
            foreach (var t in m_Types.Values)
            {
                if (t is T)
                {
                    return (T)t;
                }
            }
            return null;
        }

        return (T)m_Types[typeof(T)];
    }

    /// <summary>
    /// Compares against the full type name produced by ToString, which is the same string GetState
    /// writes.
    /// </summary>
    public DecisionTypeBase Get(string type)
    {
        foreach (var t in m_Types.Values)
        {
            if (type == t.GetType().ToString())
            {
                return t;
            }
        }
        return null;
    }

    public override void ResetState()
    {
        base.ResetState();

        foreach (var t in m_Types.Values)
        {
            t.ResetState();
        }
    }

    public override StateMicroSaveData GetState()
    {
        ListMicroSaveData data = null;
        foreach (var t in m_Types.Values)
        {
            string s = t.GetState();
            if (s != string.Empty)
            {
                if (data == null)
                {
                    data = new ListMicroSaveData();
                }
                data.Type.Add(t.GetType().ToString());
                data.Data.Add(s);
            }
        }
        // Stays null when no child has anything to save.
        return data;
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        if (data is ListMicroSaveData)
        {
            var lmsd = (ListMicroSaveData)data;
            // Type and Data are read by the same index; type names with no registered child are
            // skipped.
            for (int i = 0; i != lmsd.Type.Count; ++i)
            {
                DecisionTypeBase t = Get(lmsd.Type[i]);
                if (t != null)
                {
                    t.ApplyState(lmsd.Data[i]);
                }
            }
        }
    }
}
