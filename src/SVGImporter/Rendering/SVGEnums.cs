/*
 * Clip path units, clip rule and display values. default(SVGDisplay) is Inline rather than None,
 * because None is declared last.
 */
namespace SVGImporter.Rendering
{
	public enum SVGClipPathUnits
	{
		UserSpaceOnUse,
		ObjectBoundingBox
	}

	public enum SVGClipRule
	{
		nonzero,
		evenodd
	}

	public enum SVGDisplay
	{
		Inline,
		Block,
		Flex,
		InlineBlock,
		InlineFlex,
		InlineTable,
		ListItem,
		RunIn,
		Table,
		TableCaption,
		TableColumnGroup,
		TableHeaderGroup,
		TableFooterGroup,
		TableRowGroup,
		TableCell,
		TableColumn,
		TableRow,
		None
	}
}
