/*
 * Remaps a skinned mesh's UVs into the rectangle that m_Sprite occupies in its texture, so the
 * mesh can be drawn with the shared SkirtSprite material. Convert runs at play start or from the
 * inspector button. It edits a copy of the renderer's shared mesh and assigns that copy back.
 * OnDestroy frees the copy in play mode.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class SkinToMeshOptimization : MonoBehaviour {

	public Sprite m_Sprite;
	protected Sprite m_LastSprite;
	protected  Mesh m_Mesh;

    [Button("Convert")]
    public void ConvertObject()
    {
        Convert();
    }

	void Start () {
		if(Application.isPlaying)
			Convert ();
	}

	protected void Convert()
	{
		if (m_Sprite != null) {
			m_LastSprite = m_Sprite;
			SkinnedMeshRenderer renderer = GetComponent<SkinnedMeshRenderer> ();
			// Comparing with m_Mesh skips a renderer that already holds this component's copy, so
			// a second Convert neither copies nor remaps again.
			if (renderer != null && renderer.sharedMesh != null && renderer.sharedMesh != m_Mesh) {
				m_Mesh = Instantiate(renderer.sharedMesh);

				Vector2[] uv = m_Mesh.uv;

				Texture2D tex = m_Sprite.texture;
				int sizex = tex.width;
				int sizey = tex.height;
				Rect r = m_Sprite.textureRect;
				// The texture rect is in pixels, and dividing by the texture size gives 0..1 UVs.
				// For example, x from 256 to 512 in a 1024-wide texture gives 0.25..0.5, so an
				// original u of 0.5 becomes 0.375.
				Vector2 minUv = r.min;
				minUv.x /= sizex;
				minUv.y /= sizey;
				Vector2 maxUv = r.max;
				maxUv.x /= sizex;
				maxUv.y /= sizey;
				renderer.sharedMaterial = OptimizationManager.Instance.GetSpriteMaterial(OptimizedSpriteMaterialType.SkirtSprite);

				for (int i = 0; i < uv.Length; i++) {
					uv[i].x = minUv.x + uv[i].x * (maxUv.x -minUv.x);
					uv[i].y = minUv.y + uv[i].y * (maxUv.y -minUv.y);
				}
				m_Mesh.uv = uv;
				renderer.sharedMesh = m_Mesh;
			}		
		}
	}

	protected void OnDestroy()
	{
		if (m_Mesh != null  && Application.isPlaying) {
			Destroy (m_Mesh);
			m_Mesh = null;
			SkinnedMeshRenderer renderer = GetComponent<SkinnedMeshRenderer> ();
			if (renderer != null) {
				renderer.sharedMesh = null;
			}				
		}
	}
}
