/*
 * Holds the shared materials for optimized sprite and SVG meshes through a static Instance. Awake
 * gives the default sprite material the texture of m_SpriteSourceExample and gives the skirt and
 * ClothesTraf2 materials the texture of m_SkirtSourceExample. GetSpriteMaterial maps a material
 * type to one of those three, with unlisted types getting the default one. GetSvgMaterial returns
 * the SVG material. Because of ExecuteInEditMode, Awake also runs in the editor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
[Serializable]
public class OptimizationManager : AdvancedMonoBehaviour
{
	public static OptimizationManager Instance;

	[SerializeField]
	protected Material m_SpriteSourceMaterial;

	[SerializeField]
	protected Sprite m_SkirtSourceExample;

	[SerializeField]
	protected Material m_SpriteSkirtSourceMaterial;

	[SerializeField]
	protected Sprite m_SpriteSourceExample;

	[SerializeField]
	protected Material m_SvgSourceMaterial;

	[SerializeField]
	protected Material m_SvgNoNormalsSourceMaterial;

	[SerializeField]
	protected Material m_ClothesTraf2;

	protected Dictionary<string, Material> m_Materials = new Dictionary<string, Material>();

	protected void Awake()
	{
		InstanceStart(ref Instance);
		m_SpriteSourceMaterial.mainTexture = m_SpriteSourceExample.texture;
		m_SpriteSkirtSourceMaterial.mainTexture = m_SkirtSourceExample.texture;
		m_ClothesTraf2.mainTexture = m_SkirtSourceExample.texture;
	}

	protected void OnDestroy()
	{
		InstanceStop(ref Instance);
	}

	public Material GetSpriteMaterial(OptimizedSpriteMaterialType type)
	{
		switch (type)
		{
		case OptimizedSpriteMaterialType.DefaultSprite:
			return m_SpriteSourceMaterial;
		case OptimizedSpriteMaterialType.SkirtSprite:
			return m_SpriteSkirtSourceMaterial;
		case OptimizedSpriteMaterialType.ClothesTraf2:
			return m_ClothesTraf2;
		// Any unlisted type falls back to the default sprite material.
		default:
			return m_SpriteSourceMaterial;
		}
	}

	public Material GetSvgMaterial()
	{
		return m_SvgSourceMaterial;
	}
}
