/*
 * Merges the geometry of SVGRenderer, PolygonBuilding and ColorPolygon descendants into one
 * combined mesh on this object at start. Start gathers their transforms according to the three
 * flags and sorts them by world z. It runs each transform through all three
 * OptimizationMeshContainer conspect methods and hands every result to Add. Add moves the
 * container's vertices into this object's local space, shifts its triangle indices and appends
 * everything to the shared lists v, t, n and c. Start then builds the mesh from those lists, adds
 * a MeshRenderer with the SVG material and, when m_AutoDestroy is set, removes this component.
 */
using System.Collections.Generic;
using SVGImporter;
using UnityEngine;

public class InstantSvgPolygonToMeshOptimization : MonoBehaviour
{
	/// <summary>
	/// v, t, n and c grow across Add calls and become the final mesh's vertices, indices, normals
	/// and colors.
	/// </summary>
	protected List<Vector3> v = new List<Vector3>();

	protected List<int> t = new List<int>();

	protected List<Vector3> n = new List<Vector3>();

	protected List<Color32> c = new List<Color32>();

	[SerializeField]
	protected bool m_Svg;

	[SerializeField]
	protected bool m_PolygonBuilding;

	[SerializeField]
	protected bool m_ColorPolygonBuilding;

	/// <summary>
	/// Not serialized, so only code such as a subclass can turn off self-removal.
	/// </summary>
	protected bool m_AutoDestroy = true;

	/// <summary>
	/// Counts containers that actually contributed geometry.
	/// </summary>
	protected int count;

	public virtual void Start()
	{
		List<Transform> list = new List<Transform>();
		if (m_Svg)
		{
			SVGRenderer[] componentsInChildren = GetComponentsInChildren<SVGRenderer>();
			foreach (SVGRenderer sVGRenderer in componentsInChildren)
			{
				list.Add(sVGRenderer.transform);
			}
		}
		if (m_PolygonBuilding)
		{
			PolygonBuilding[] componentsInChildren2 = GetComponentsInChildren<PolygonBuilding>();
			foreach (PolygonBuilding polygonBuilding in componentsInChildren2)
			{
				list.Add(polygonBuilding.transform);
			}
		}
		if (m_ColorPolygonBuilding)
		{
			ColorPolygon[] componentsInChildren3 = GetComponentsInChildren<ColorPolygon>();
			foreach (ColorPolygon colorPolygon in componentsInChildren3)
			{
				list.Add(colorPolygon.transform);
			}
		}
		// Comparing entity2 to entity1 sorts by descending world z. For example, z values 1, 3, 2
		// become 3, 2, 1, so farther items append their triangles earlier.
		list.Sort((Transform entity1, Transform entity2) => entity2.position.z.CompareTo(entity1.position.z));
		foreach (Transform item in list)
		{
			OptimizationMeshContainer optimizationMeshContainer = new OptimizationMeshContainer();
			optimizationMeshContainer.AutoDestroy = false;
			optimizationMeshContainer.SharedMeshes = true;
			optimizationMeshContainer.ConspectSvg(item);
			// Add ignores null or vertex-less containers, so a transform lacking a given component
			// type contributes nothing for that pass.
			Add(optimizationMeshContainer, item);
			OptimizationMeshContainer optimizationMeshContainer2 = new OptimizationMeshContainer();
			optimizationMeshContainer2.AutoDestroy = false;
			optimizationMeshContainer2.SharedMeshes = true;
			optimizationMeshContainer2.ConspectPolygon(item);
			Add(optimizationMeshContainer2, item);
			OptimizationMeshContainer optimizationMeshContainer3 = new OptimizationMeshContainer();
			optimizationMeshContainer3.AutoDestroy = false;
			optimizationMeshContainer3.SharedMeshes = true;
			OptimizationMeshContainer container = optimizationMeshContainer3.ConspectColorPolygon(item);
			Add(container, item);
		}
		MeshFilter meshFilter = base.gameObject.AddComponent<MeshFilter>();
		Mesh mesh = new Mesh();
		mesh.MarkDynamic();
		mesh.vertices = v.ToArray();
		mesh.triangles = t.ToArray();
		mesh.colors32 = c.ToArray();
		// n is null once any merged container lacked normals, and then the mesh gets no normals.
		if (n != null)
		{
			mesh.normals = n.ToArray();
		}
		meshFilter.sharedMesh = mesh;
		MeshRenderer meshRenderer = base.gameObject.AddComponent<MeshRenderer>();
		if (meshRenderer != null && OptimizationManager.Instance != null)
		{
			meshRenderer.sharedMaterial = OptimizationManager.Instance.GetSvgMaterial();
		}
		if (m_AutoDestroy)
		{
			UnityEngine.Object.Destroy(this);
		}
	}

	protected virtual void BeforeSetMesh(OptimizationMeshContainer container)
	{
	}

	protected void Add(OptimizationMeshContainer container, Transform tt)
	{
		if (container == null || container.Vectors == null || container.Vectors.Length == 0)
		{
			return;
		}
		// While this object temporarily sits at the origin with identity rotation and unit scale,
		// tt's localToWorldMatrix expresses tt relative to this object. The merged vertices
		// therefore land in this object's local space, and the real pose is restored at once.
		Vector3 position = base.transform.position;
		Quaternion rotation = base.transform.rotation;
		Vector3 lossyScale = base.transform.localScale;
		base.transform.position = Vector3.zero;
		base.transform.localScale = Vector3.one;
		base.transform.rotation = Quaternion.identity;
		Matrix4x4 matrix4x = tt.localToWorldMatrix;
		base.transform.position = position;
		base.transform.rotation = rotation;
		base.transform.localScale = lossyScale;
		Vector3 position2 = tt.position;
		// Zeroing tt's world position removes translation from its matrix, so normals are only
		// rotated and scaled, not moved.
		tt.position = Vector3.zero;
		Matrix4x4 localToWorldMatrix = tt.localToWorldMatrix;
		tt.position = position2;
		for (int i = 0; i < container.Vectors.Length; i++)
		{
			container.Vectors[i] = matrix4x.MultiplyPoint3x4(container.Vectors[i]);
		}
		if (container.Normals != null)
		{
			for (int num2 = 0; num2 < container.Normals.Length; num2++)
			{
				container.Normals[num2] = localToWorldMatrix.MultiplyPoint3x4(container.Normals[num2]);
			}
		}
		// Subclass hook that sees the container after the space conversion and before it is
		// merged.
		BeforeSetMesh(container);
		// This must run before v.AddRange so indices point past the vertices already gathered. For
		// example, with 40 vertices in v, local index 0 becomes 40.
		for (int j = 0; j < container.Triangles.Length; j++)
		{
			container.Triangles[j] = container.Triangles[j] + v.Count;
		}
		t.AddRange(container.Triangles);
		v.AddRange(container.Vectors);
		if (container.Normals != null && n != null)
		{
			n.AddRange(container.Normals);
		}
		else
		{
			// Once n is null it stays null for the rest of the merge.
			n = null;
		}
		c.AddRange(container.Colors);
		count++;
	}
}
