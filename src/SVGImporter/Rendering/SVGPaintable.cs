/*
 * Rendering contracts: a drawable takes a transform list through BeforeRender and then draws
 * through Render. An element exposes its attributes, paint, matrix, and its outline and clip paths
 * as nested point lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SVGImporter.Rendering
{
	public interface ISVGDrawable
	{
		void BeforeRender( SVGTransformList transformList );
		void Render();
	}

	public interface ISVGElement
	{
		SVGImporter.Document.AttributeList		attrList { get; }
		SVGPaintable 							paintable { get; }
		SVGMatrix 								transformMatrix { get; }

		List<List<Vector2>> 					GetPath();
		List<List<Vector2>> 					GetClipPath();
	}
}
