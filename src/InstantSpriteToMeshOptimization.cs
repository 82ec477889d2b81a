/*
 * Converts sprites under this object to meshes once at start, then removes this component.
 */
using UnityEngine;

public class InstantSpriteToMeshOptimization : SpriteToMeshOptimization
{
	[SerializeField]
	protected OptimizedSpriteMaterialType m_Type;

	public override void Start()
	{
		// Each SpriteRenderer that RunChilds supplies goes to Optimize with the serialized
		// material type, unless its object carries an InstantSpriteToMeshSkip marker.
		RunChilds<SpriteRenderer>(delegate(SpriteRenderer r)
		{
			if (r.GetComponent<InstantSpriteToMeshSkip>() == null)
			{
				Optimize(r.transform, true, m_Type);
			}
		});
		GameObjectHelper.Destroy(this);
	}
}
