/*
 * Video container kinds, with Unknown last at 4.
 */
namespace YoutubeLight
{
    public enum VideoType
    {
        Mobile,
        Flash,
        Mp4,
        WebM,
        Unknown
    }
}
