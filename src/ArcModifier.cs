/*
 * Bends SVG shapes into an arc by moving each vertex down by its squared horizontal distance from
 * m_Center's local position times m_Power. For example, with power 0.01, a vertex 10 units from
 * the center drops by 1. Negative power bends shapes upward instead. Nothing changes when no
 * center is set or no layers are passed.
 */
using UnityEngine;
using SVGImporter;

/// <summary>
/// SVG Modifier - Arc.
/// Apply following transformation on SVG shape(s): vertex.y -= (center.x - vertex.x)^2 * power
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(ISVGRenderer))]
[AddComponentMenu("Rendering/SVG Modifiers/Arc Modifier",22)]
public class ArcModifier : SVGModifier {
	public Transform m_Center;
	public float m_Power;

	protected override void PrepareForRendering (SVGLayer[] layers, SVGAsset svgAsset, bool force) {
		if(m_Center==null)
			return;
		
		Vector2 center = m_Center.localPosition;
		if(layers==null)
			return;
		for(int i=0,					iMax = layers.Length;			i<iMax;					++i){
			SVGLayer layer = layers[i];
			if(layer.shapes!=null){
				for(int j=0,				jMax = layer.shapes.Length;			j<jMax; ++j){
					SVGShape shape = layer.shapes[j];

					for(int h=0,		hMax=shape.vertexCount;		h<hMax;		++h){
						// Abs does not change the result, since the distance is squared next.
						float x = Mathf.Abs(center.x - shape.vertices[h].x); 
						float verticeShift = x*x *m_Power;
						shape.vertices[h] = new Vector2(shape.vertices[h].x, shape.vertices[h].y - verticeShift);
					}
				}
			}
		}
	}
}
