/*
 * Collects candidate post-drag actions, each keyed by a component and given a depth value, and
 * runs at most one when resolved. Entries keyed by a PhysicsBody never run. Instead, each one
 * removes every other entry whose depth is at least its own. Of what remains, the delegate with
 * the lowest depth runs. Every resolve empties the collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Assertions;

namespace UnityEngine
{
    public class PostDragResolve
    {
        public float Zet ;
        public NoArgumentDelegate Delegate ;
    }
    public class StandardStandardPostDragPlacementModel : StandardDynamicPlacementModel
    {
        private Dictionary<Component, PostDragResolve> m_PostDragAlternatives = new Dictionary<Component, PostDragResolve>();


        public void AddPostDragAlternative(Component c, float zet, NoArgumentDelegate del)
        {
            var pdr = new PostDragResolve();
            pdr.Zet = zet;
            pdr.Delegate = del;
            // A second call for the same component replaces the earlier entry.
            m_PostDragAlternatives[c] = pdr;
        }

        public void ResolvePostDrag()
        {
            if (m_PostDragAlternatives.Count > 0)
            {
                var remaining = new List<float>();

                var pdaList = m_PostDragAlternatives.ToList();
                // Cleared before any delegate runs, so a delegate that adds alternatives leaves
                // them for the next resolve.
                m_PostDragAlternatives.Clear();

                // Iterating backwards keeps RemoveAt from skipping the element that slides into
                // the removed slot.
                for (var i = pdaList.Count - 1; i >= 0; i--)
                {
                    if (pdaList[i].Key is PhysicsBody)
                    {
                        remaining.Add(pdaList[i].Value.Zet);
                        pdaList.RemoveAt(i);
                    }
                }

                foreach (var dragResolve in remaining)
                {
                    for (var i = pdaList.Count - 1; i >= 0; i--)
                    {
                        // For example, a PhysicsBody at 2 and other entries at 1, 2 and 3: the
                        // entries at 2 and 3 go, the entry at 1 stays.
                        if (pdaList[i].Value.Zet >= dragResolve)
                        {
                            pdaList.RemoveAt(i);
                        }
                    }
                }


                // If nothing survives the filtering, del stays null and no action runs.
                var minMag = float.MaxValue;
                NoArgumentDelegate del = null;
                
                foreach (var pda in pdaList)
                {
                    var p = pda.Value.Zet;

                    // The comparison is strict, so among equal depths the first entry in
                    // enumeration order wins.
                    if (p < minMag)
                    {
                        minMag = p;
                        del = pda.Value.Delegate;
                    }
                }

                if (del != null)
                {
                    del();
                }
            }
        }

    }
}
