/*
 * Turns percent-escaped URL text back into plain text via Unity's WWW helper.
 */
using UnityEngine;

public class StringConverter
{
	public static string ConvertFromURL(string str)
	{
		return WWW.UnEscapeURL (str);
	}
}
