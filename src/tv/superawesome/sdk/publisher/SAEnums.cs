/*
 * Configuration (production or staging) and orientation choices; the first value of each, at 0, is
 * its default.
 */
namespace tv.superawesome.sdk.publisher
{
	public enum SAConfiguration { PRODUCTION, STAGING }
	public enum SAOrientation   { ANY, PORTRAIT,	LANDSCAPE}
}
