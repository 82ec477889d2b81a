/*
 * Fill kind, blend mode and gradient shape, each backed by a byte.
 */
namespace SVGImporter.Rendering
{
	public enum FILL_TYPE : byte
	{
		SOLID,
		GRADIENT,
		TEXTURE
	}

	public enum FILL_BLEND : byte
	{
		OPAQUE,
		ALPHA_BLENDED,
		ADDITIVE,
		MULTIPLY
	}

	public enum GRADIENT_TYPE : byte
	{
		LINEAR,
		RADIAL,
		CONICAL
	}
}
