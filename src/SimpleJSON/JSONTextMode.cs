/*
 * JSON output layout, with Compact at 0 as the default and Indent as the alternative.
 */
namespace SimpleJSON
{
    public enum JSONTextMode
    {
        Compact,
        Indent
    }
}
