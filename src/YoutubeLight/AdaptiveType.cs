/*
 * Adaptive stream kind: none, audio-only, or video-only.
 */
namespace YoutubeLight
{
    public enum AdaptiveType
    {
        None, 
        Audio,
        Video
    }
}
