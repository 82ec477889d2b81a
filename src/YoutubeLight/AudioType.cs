/*
 * Audio encodings AAC, MP3 and Vorbis, with Unknown last at 3.
 */
namespace YoutubeLight
{
    public enum AudioType
    {
        Aac,
        Mp3,
        Vorbis,
        Unknown
    }
}
