/*
 * Pushes every mesh vertex outward along its normal, then merges vertices that share both position
 * and color before the mesh is assigned. BeforeSetMesh copies the container's arrays into lists
 * and hands them to Optimize. It then writes the merged vertices, colors and remapped triangle
 * indices back, and clears the normals. Optimize works in place through its ref lists, so the
 * caller sees the reduced lists afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml.Serialization;

public class DiamondMeshExporter : InstantSvgPolygonToMeshOptimization
{
    /// <summary>
    /// Distance each vertex moves along its normal in Optimize; the actual offset is this value
    /// times the normal's length.
    /// </summary>
    public static readonly float NormalLength = .0085f;

    public void Pack(string color)
    {
    }

    protected override void BeforeSetMesh(OptimizationMeshContainer container)
    {
        List<Vector3> vectors = new List<Vector3>();
        vectors.AddRange(container.Vectors);
        List<Color32> colors = new List<Color32>();
        colors.AddRange(container.Colors);
        List<Vector3> normals = new List<Vector3>();
        normals.AddRange(container.Normals);
        List<int> triangles = new List<int>();
        triangles.AddRange(container.Triangles);

        Optimize(ref vectors, ref normals, ref colors, ref triangles);

        container.Vectors = vectors.ToArray();
        container.Colors = colors.ToArray();
        container.Triangles = triangles.ToArray();
        // Nulled because Optimize emptied the normal list, and old normals would no longer line up
        // with the merged vertices.
        container.Normals = null;
    }

    public static void Optimize(ref List<Vector3> vectors, ref List<Vector3> normals, ref List<Color32> colors, ref List<int> triangles)
    { 
        // zoom all ...
        for (int i = 0; i < vectors.Count; i++)
        {
            // Precondition: normals has at least as many entries as vectors, index for index.
            vectors[i] = vectors[i] + NormalLength * normals[i];
        }
               
        // make copies //
        List<Vector3> cVectors = new List<Vector3>();
        cVectors.AddRange(vectors);

        List<Color32> cColors = new List<Color32>();
        cColors.AddRange((colors));
         
        // Quadratic merge: each vertex is compared with every earlier surviving vertex, using
        // Unity's Vector3 ==, which treats nearly equal positions as equal, plus an exact color
        // match. Example: vertices [A,B,A] with equal colors and triangles [0,1,2]: index 2
        // matches 0, so the triangles become [0,1,0] and the lists shrink to [A,B].
        int index = 0;
        while (index < cVectors.Count)
        {
            int founded = -1;
            for (int j = 0; j < index; j++)
            {
                if (cVectors[index] == cVectors[j])
                {
                    if (cColors[index].Equals(cColors[j]))
                    {
                        founded = j;
                        break;
                    }
                }
            }

            if (founded != -1)
            {
                // correct triangle
                for (int z = 0; z < triangles.Count; z++)
                {
                    // Indices pointing at the duplicate are redirected to its match, and indices
                    // above it drop by one so they still address the same vertex after RemoveAt.
                    if (triangles[z] == index)
                    {
                        triangles[z] = founded;
                    }
                    else if (triangles[z] > index)
                    {
                        triangles[z]--;
                    }
                }
                cVectors.RemoveAt(index);
                cColors.RemoveAt(index);
            }
            else
            {
                // Advance only when nothing was removed, since RemoveAt shifts the next vertex
                // into this slot.
                index++;
            }
        }

        vectors.Clear();
        vectors.AddRange(cVectors.ToArray());
        colors.Clear();
        colors.AddRange(cColors.ToArray());
        normals.Clear();
    }

    public static bool LoadMesh(GameObject go, string n)
    {
        return false;
    }

    public static void PrepareMeshRenderer(GameObject go)
    {
    }

}
