/*
 * After the base sets the render position, each line in m_Lines is rebuilt so it follows the moved
 * body.
 */
using UnityEngine;

public class DragonDynamicPosition : DynamicPosition
{
	[SerializeField]
	protected LineOnVerlet[] m_Lines;

	public override void SetRenderPosition(Vector3 p)
	{
		base.SetRenderPosition(p);
		LineOnVerlet[] lines = m_Lines;
		foreach (LineOnVerlet lineOnVerlet in lines)
		{
			lineOnVerlet.Rebuild();
		}
	}
}
