/*
 * Shares materials by texture name. The first request for a name clones m_SourceMaterial with that
 * texture, and every later request for the same name returns that material. Instance is whichever
 * copy ran Awake last.
 */
using System;

using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class SpriteOptimizationManager : MonoBehaviour
{
    public static SpriteOptimizationManager Instance;
    public Material m_SourceMaterial;
    protected Dictionary<string, Material> m_Materials = new Dictionary<string, Material>();

    void Awake()
    {
        Instance = this;
    }

    public Material GetMaterial(Texture2D tex)
    {
        string texName = tex.name;

        //in case not existing create new material
        if (!m_Materials.ContainsKey(texName))
        {
            Material mat = new Material(m_SourceMaterial);
            mat.mainTexture = tex;
            m_Materials[texName] = mat;
        }

        return m_Materials[texName];
    }
}
