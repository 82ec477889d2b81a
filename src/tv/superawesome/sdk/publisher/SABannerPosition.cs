/*
 * Banner placement at the top or bottom, with TOP at 0.
 */
namespace tv.superawesome.sdk.publisher
{
    public enum SABannerPosition
    {
        TOP,
        BOTTOM
    }
}
