/*
 * Builds a hanging chain under this object from an inspector button. It makes 18 child nodes, each
 * with a VerletAtom, and links every node to the one above with a distance constraint. It then
 * hands the node transforms to the LineRendererOfTransforms on this object so the chain is drawn.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class CreateVerletStick : MonoBehaviour
{
    protected List<GameObject> m_Objects;

    [Button("Create")]
    public void CreateVisualization()
    {
        m_Objects = new List<GameObject>();

        List<Transform> points = new List<Transform>();

        // Nodes sit 0.15 apart going down, so node 17 starts at local y -2.55.
        for (int idx = 0; idx < 18; ++idx)
        {
            GameObject node = new GameObject();
            node.transform.parent = transform;
            node.transform.localPosition = new Vector3(0, idx * -0.15f, 0);
            VerletAtom atom = node.AddComponent<VerletAtom>();
            atom.m_Inertion = 0.85f;
            // Only the top node is pinned, which makes the rest hang from it.
            atom.Stable = idx == 0;
            node.name = idx.ToString();
            m_Objects.Add(node);
            points.Add(node.transform);

            if (idx > 0)
            {
                VerletDistanceConstrain constrain = node.AddComponent<VerletDistanceConstrain>();
                constrain.m_TA = points[idx - 1];
                constrain.m_TB = points[idx];
                constrain.m_Tensile = 0.9f;
                // Awake is called by hand so the rest length is measured now, from the positions
                // just set.
                constrain.Awake();
            }
        }

        // This needs a LineRendererOfTransforms on the same object.
        GetComponent<LineRendererOfTransforms>().m_Points = points.ToArray();
    }
}
