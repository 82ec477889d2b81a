/*
 * Turns a packed sprite into a MeshRenderer and MeshFilter built from the sprite's own vertices,
 * triangles and UVs. The sprite colour is carried in vertex colours, and the material comes from
 * OptimizationManager. The mesh goes on the same object, with the SpriteRenderer destroyed, or on
 * a child named "MeshObject", with the SpriteRenderer disabled. RemoveMeshObject later finds that
 * child by the same name. Flips and negative scale are rewritten as positive scale plus rotation.
 * Each call overwrites m_MeshRenderer and m_MeshFilter.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class SpriteToMeshOptimization : InteractableObject {
	protected MeshFilter m_MeshFilter;
	protected MeshRenderer m_MeshRenderer;	

	/// <summary>
	/// Returns without changes when the SpriteRenderer or its sprite is missing, or when the sprite
	/// is not packed.
	/// </summary>
	protected void Optimize(Transform t, bool useSameGameObject, OptimizedSpriteMaterialType type = OptimizedSpriteMaterialType.DefaultSprite)
	{
		SpriteRenderer renderer = t.GetComponent<SpriteRenderer> ();
        if (renderer == null)
        {
            Debug.Log(t.name);
            return;
        }
		if (renderer.sprite != null) 
		{
			if (!renderer.sprite.packed) {
				Debug.LogWarning ("Sprite not packed " + t.gameObject.name, renderer.gameObject);
				return;
			}
			Transform rendererTransform = renderer.transform;
			Vector3 position = rendererTransform.localPosition;
			Vector3 euler = rendererTransform.localRotation.eulerAngles;
			Vector3 scale = rendererTransform.localScale;
			// The position is zeroed only temporarily; it is restored at the end together with the
			// rewritten rotation and scale.
			rendererTransform.localPosition = Vector3.zero;
			// Flip flags become negative scale first, and each negative axis then becomes positive
			// scale with a 180° turn. For example, flipX on scale (1,1,1) gives scale (1,1,1) and
			// yaw +180, while flipX on scale (-1,1,1) gives (1,1,1) with no turn.
			if(renderer.flipX)scale.x=-scale.x;
			if(renderer.flipY)scale.y=-scale.y;
			if(scale.x<0)		//мешу не нужнен флип , там перевернутые одрисовываются
				 {scale.x=-scale.x;euler.y+=180;}				
			if(scale.y<0)
				 {scale.y=-scale.y;euler.x+=180;}
			if (scale.z < 0) Debug.LogWarning("Sprite optimizer : "+renderer.name+" sprite z is negative");

			Color color = renderer.color;
			Texture2D tex = renderer.sprite.texture;
			// Sprite triangle indices are ushort and must be widened to int for the mesh. The 2D
			// vertices become Vector3 with z = 0.
			ushort[] triUshort = renderer.sprite.triangles;
			int[] boardsTri = new int[triUshort.Length];
			for (int i=0;i<triUshort.Length;i++)
				boardsTri [i] = triUshort [i];
			Vector2[] vert2d= renderer.sprite.vertices;
			Vector3[] Boards=new Vector3[vert2d.Length];
			for (int i = 0; i < vert2d.Length; i++)
				Boards [i] = vert2d [i];
			Vector2[] boardsUV = renderer.sprite.uv;
			Material spriteMaterial = OptimizationManager.Instance.GetSpriteMaterial (type);

			Transform meshTransform;
            if (useSameGameObject)
			{
				DestroyImmediate(renderer);
				meshTransform = t;
			}
			else
			{
				renderer.enabled = false;

				// The child gets an identity local transform, so it sits exactly on the sprite and
				// inherits its corrected rotation and scale.
				GameObject newGameObect = new GameObject();
				newGameObect.layer = renderer.gameObject.layer;

				Transform newTr = newGameObect.transform;
				newTr.parent = renderer.transform;
				newTr.localPosition = Vector3.zero;
				newTr.localEulerAngles = Vector3.zero;
				newTr.localScale = Vector3.one;
				newGameObect.name = "MeshObject";
                meshTransform = newTr;
			}

			m_MeshRenderer = meshTransform.gameObject.AddComponent<MeshRenderer>();
			m_MeshRenderer.sharedMaterial = spriteMaterial;

			// Light probes, reflection probes, shadows and motion vectors are all switched off.
			m_MeshRenderer.lightProbeUsage = LightProbeUsage.Off;
			m_MeshRenderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
			m_MeshRenderer.shadowCastingMode = ShadowCastingMode.Off;
			m_MeshRenderer.receiveShadows = false;
			m_MeshRenderer.motionVectorGenerationMode = MotionVectorGenerationMode.ForceNoMotion;
			m_MeshRenderer.allowOcclusionWhenDynamic = true;

			m_MeshFilter = meshTransform.gameObject.AddComponent<MeshFilter> ();
			m_MeshFilter.mesh = new Mesh ();
			m_MeshFilter.mesh.vertices = Boards;
			m_MeshFilter.mesh.triangles = boardsTri;
			m_MeshFilter.mesh.uv = boardsUV;

			// Every vertex gets the sprite's colour, so the tint lives in the mesh and the shared
			// material stays unmodified.
			Color32[] colors = new Color32[Boards.Length];
			for (int i =0;i<colors.Length;i++)
				colors[i] = color;
			m_MeshFilter.mesh.colors32=colors;

            rendererTransform.localPosition = position;
            Quaternion start = new Quaternion();
            start.eulerAngles = euler;
			rendererTransform.localRotation =start;
			rendererTransform.localScale = scale;
		}	
	}

	/// <summary>
	/// Destroys each transform returned by GetChildTransforms whose name is exactly "MeshObject",
	/// matching on the name only.
	/// </summary>
	protected void RemoveMeshObject(SpriteRenderer r)
	{
		Transform[] children = r.transform.GetChildTransforms ();
		foreach (Transform child in children) {
			if (child.name == "MeshObject") {
				GameObjectHelper.Destroy (child.gameObject);
			}
		}
	}
}
