/*
 * Draws a smooth curve through the middle two of four transforms on a LineRenderer and rebuilds it
 * every LateUpdate. The two outer transforms only set the direction of the end tangents, because
 * their distance is replaced by a fixed length.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class HermiteLine : MonoBehaviour
{
	[SerializeField]
	protected LineRenderer m_Renderer;
	[SerializeField]
	protected List<Transform> m_A;

	[SerializeField]
	protected float m_Tension;
	[SerializeField]
	protected float m_Bias;

	[SerializeField]
	protected float m_NormalizedMul;

	protected void LateUpdate()
	{
        // Any other count leaves the renderer untouched, because the indices below assume exactly
        // four points.
        if (m_A.Count != 4)
        {
            return;
        }

		List<Vector3> result = new List<Vector3>();

        Vector3[] input = new Vector3[m_A.Count];
        for (int i = 0; i < input.Length; i++)
        {
			input[i] = m_A[i].position;
		}

        // Each outer point is moved to m_NormalizedMul from its neighbour along the same
        // direction, so only its direction shapes the curve. For example, mul 2 with input[0] 10
        // units left of input[1] puts input[0] 2 units left.
        input[0] = input[1] + ((input[0] - input[1]).normalized * m_NormalizedMul);
		input[3] = input[2] + ((input[3] - input[2]).normalized * m_NormalizedMul);

        result.Add(input[1]);

		// The loop samples f = 1/50 to 49/50, and with the two exact endpoints this gives 51
		// positions.
		var count = 50;
		for (int i = 1; i < count; i++)
        {
            float f = (float)i / (float)(count);
#pragma warning disable 0612
            result.Add(Geometry.Hermite3D(input, 0, f, m_Tension, m_Bias));
#pragma warning restore 0612
		}

        result.Add(input[2]);

		m_Renderer.positionCount = result.Count;
        m_Renderer.SetPositions(result.ToArray());
	}
}
