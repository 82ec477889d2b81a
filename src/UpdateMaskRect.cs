/*
 * Each frame, writes the object's world x and y minus the offset's x and y, plus the offset's z
 * and w, into the renderer's _Rect vector.
 */
using UnityEngine;

public class UpdateMaskRect : MonoBehaviour
{
	public Vector4 m_Offset;
	public Renderer m_Renderer;
	private string m_RectParameter = "_Rect";

	//	Update is called once per frame
	void Update ()
	{
		m_Renderer.material.SetVector(m_RectParameter, new Vector4(transform.position.x - m_Offset.x, transform.position.y - m_Offset.y, m_Offset.z, m_Offset.w));
	}
}
