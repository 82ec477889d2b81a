/*
 * Pulls mesh data (vertices, triangles, normals, vertex colours) from an SVG renderer or
 * polygon-building component into public arrays. When AutoDestroy is set, it then strips those
 * rendering components and can delete the emptied game object. SharedMeshes chooses whether the
 * filter's shared mesh or its per-object mesh is read. ConspectSvg and ConspectPolygon overwrite
 * this instance's arrays on each successful call. ConspectColorPolygon instead returns a separate
 * container built by ColorPolygon.BuildData.
 */
using UnityEngine;

public class OptimizationMeshContainer
{
    public Vector3[] Vectors;
    public Vector3[] Normals;
    public int[] Triangles;
    public Color32[] Colors;
    public Vector2[] uv;
    public bool SharedMeshes = false;
    public bool AutoDestroy = true;

    /// <summary>
    /// Acts only when an SVGImporter.SVGRenderer is present; otherwise the arrays keep their
    /// previous contents and nothing is destroyed.
    /// </summary>
    public void ConspectSvg(Transform t)
    {
        SVGImporter.SVGRenderer svgRenderer = t.GetComponent<SVGImporter.SVGRenderer>();
        if (svgRenderer != null)
        {            
            MeshFilter meshFilter = t.GetComponent<MeshFilter>();
            MeshRenderer renderer = t.GetComponent<MeshRenderer>();
            if (meshFilter != null)
            {
                Mesh mesh;
                if (SharedMeshes)
                {
                    mesh = meshFilter.sharedMesh;
                }
                else
                {
                    mesh = meshFilter.mesh;
                }
                if (mesh != null)
                {
                    Vectors = mesh.vertices;
                    Triangles = mesh.triangles;
                    Normals = mesh.normals;
                    Colors = mesh.colors32;
                    // The material tint is folded into the vertex colours, channel by channel. For
                    // example, vertex (1, 0.5, 1, 1) times tint (0.5, 1, 1, 1) gives (0.5, 0.5, 1,
                    // 1) before the conversion back to Color32. A white tint, or no _Color
                    // property, leaves the colours as read.
                    if (renderer != null && renderer.sharedMaterial != null)
                    {
                        Color color = Color.white;
                        if (renderer.sharedMaterial.HasProperty("_Color"))
                        {
                            color = renderer.sharedMaterial.color;
                        }
                        if (color != Color.white)
                        {
                            for (int i = 0; i < Colors.Length; i++)
                            {
                                Colors[i] = (Color32)(((Color)Colors[i]) * color);
                            }
                        }
                    }                    
                }
            }
            // Components are destroyed before DestroyTransform runs, so its component count sees
            // the stripped object.
            if(AutoDestroy)
            {
                Object.DestroyImmediate(svgRenderer);                
                Object.DestroyImmediate(renderer);
                Object.DestroyImmediate(meshFilter.mesh);
                Object.DestroyImmediate(meshFilter);
                DestroyTransform(t);
            }
        }
    }
    /// <summary>
    /// Normals come out as zero vectors, and every vertex gets the single material colour, so the
    /// stored polygon is flat-coloured whatever colours the mesh held.
    /// </summary>
    public void ConspectPolygon(Transform t)
    {
        PolygonBuilding polyBuilding = t.GetComponent<PolygonBuilding>();
        if (polyBuilding != null)
        {
            
            MeshFilter meshFilter = t.GetComponent<MeshFilter>();
            MeshRenderer renderer = t.GetComponent<MeshRenderer>();
            if (meshFilter != null && renderer != null && meshFilter.mesh != null)
            {
                Mesh mesh;
                if (SharedMeshes)
                {
                    mesh = meshFilter.sharedMesh;
                }
                else
                {
                    mesh = meshFilter.mesh;
                }
                 if (mesh != null)
                 {
                    Vectors = mesh.vertices;
                    Triangles = mesh.triangles;
                    Normals = new Vector3[Vectors.Length];
                    Colors = new Color32[Vectors.Length]; ;
                    Color color = renderer.sharedMaterial.color;
                    for (int i = 0; i < Colors.Length; i++)
                    {
                        Colors[i] = (Color32)color;
                    }                        
                 }
                
            }
            if (AutoDestroy)
            {                
                Object.DestroyImmediate(renderer);
                Object.DestroyImmediate(meshFilter.mesh);
                Object.DestroyImmediate(meshFilter.sharedMesh);
                Object.DestroyImmediate(meshFilter);
                Object.DestroyImmediate(polyBuilding);
                DestroyTransform(t);
            }   
        }
    }
    /// <summary>
    /// Leaves this container's arrays untouched and returns the container made by
    /// ColorPolygon.BuildData, or null without a ColorPolygon. Unlike the other two methods, it
    /// never calls DestroyTransform.
    /// </summary>
    public OptimizationMeshContainer ConspectColorPolygon(Transform t)
    {
        ColorPolygon colorPolygon = t.GetComponent<ColorPolygon>();
        if (colorPolygon != null)
        {
            OptimizationMeshContainer newContainer = colorPolygon.BuildData();
            if (AutoDestroy)
            {
                MeshFilter meshFilter = t.GetComponent<MeshFilter>();
                MeshRenderer renderer = t.GetComponent<MeshRenderer>();
                Object.DestroyImmediate(colorPolygon);                
                Object.DestroyImmediate(meshFilter.mesh);
                Object.DestroyImmediate(meshFilter.sharedMesh);
                Object.DestroyImmediate(meshFilter);
                Object.DestroyImmediate(renderer);
            }
            return newContainer;
        }
        return null;
    }

    /// <summary>
    /// The object is removed only when fewer than two components remain (just its Transform) and it
    /// has no child transforms, so emptied leaf objects vanish while parents survive.
    /// </summary>
    protected void DestroyTransform(Transform t)
    {
        if (AutoDestroy && t.GetComponents<Component>().Length < 2 && (GameObjectHelper.GetChildTransforms(t).Length == 0))
        {
            GameObjectHelper.Destroy(t.gameObject);
        }
    }
}
