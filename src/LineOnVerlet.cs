/*
 * Renders a spline through a chain of transforms with a LineRenderer in world space and rebuilds
 * it in every LateUpdate. Callers can also scale its width and swap the material's vertical
 * texture mapping. Rebuild flattens each transform's local z, samples a fixed number of Hermite
 * points per segment, and reuses its buffers while the counts stay the same.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LineOnVerlet : AdvancedMonoBehaviour
{
	[SerializeField]
	protected float m_Tension;
	[SerializeField]
	protected float m_Bias;
	[SerializeField]
	protected int m_HermitePointsCount;

	[SerializeField]
	protected Transform[] m_Transforms;

	protected Vector3[] m_Result = new Vector3[0];
	protected Vector3[] m_Input = new Vector3[0];

	[SerializeField]
	protected LineRenderer m_LineRenderer;

	[SerializeField]
	protected Material m_Material;

	[SerializeField]
	protected bool m_FlipInvert;

	[SerializeField]
	protected Vector2 m_FlipTrue;
	[SerializeField]
	protected Vector2 m_FlipFalse;

	protected float m_Width;

	/// <summary>
	/// Keeps the starting width so that SetScale multiplies from it rather than compounding earlier
	/// scales.
	/// </summary>
	public override void Start()
    {
        m_Width = m_LineRenderer.startWidth;
    }

	public void SetScale(float s)
    {
        m_LineRenderer.startWidth = m_Width * s;
    }

	/// <summary>
	/// m_FlipInvert swaps which preset applies. Each preset's x is written to the texture scale y
	/// and its y to the offset y, and the change is made on the assigned Material object itself.
	/// </summary>
	public void SetFlip(bool f)
	{
		if (m_FlipInvert)
		{
			f = !f;
		}
		Vector2 o = m_Material.mainTextureOffset;
		Vector2 s = m_Material.mainTextureScale;

		if (f)
		{
			s.y = m_FlipTrue.x;
			o.y = m_FlipTrue.y;
		}
		else
		{
			s.y = m_FlipFalse.x;
			o.y = m_FlipFalse.y;
		}

		m_Material.mainTextureOffset = o;
		m_Material.mainTextureScale = s;
	}

	public void Rebuild()
	{
		if (m_Transforms.Length != m_Input.Length)
		{
			m_Input = new Vector3[m_Transforms.Length];
		}

		for (int i = 0; i < m_Transforms.Length; i++)
		{
            m_Transforms[i].localPosition = m_Transforms[i].localPosition.SetZ(0);
			m_Input[i] = m_Transforms[i].position;
		}        

		// There is one segment per index 0 to n-4, so n transforms give n-3 segments; for example,
		// 6 transforms with 10 points each make 30 positions. At least three transforms are
		// needed, or the size is negative.
		var size = (m_Input.Length - 3) * m_HermitePointsCount;
		if (size != m_Result.Length)
		{
			m_Result = new Vector3[size];
		}

		for (int i = 0; i < m_Input.Length - 3; i++)
		{
			for (int k = 0; k < m_HermitePointsCount; k++)
			{
				// w runs from 0 up to but not including 1.
				float w = (float)k / (float)(m_HermitePointsCount);
				m_Result[i * m_HermitePointsCount + k] = Geometry.Hermite3D(m_Input, i, w, m_Tension, m_Bias);
			}
		}

		m_LineRenderer.useWorldSpace = true;
		m_LineRenderer.SetPositions(m_Result);
		m_LineRenderer.positionCount = m_Result.Length;
	}

	protected void LateUpdate()
	{
		Rebuild();
	}
}
