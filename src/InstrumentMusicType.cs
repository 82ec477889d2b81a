/// <summary>
/// Tune an instrument plays; instruments playing the same tune are kept in time by MusicBandLogic.
/// </summary>
public enum InstrumentMusicType
{
    Music1,
    Music2,
    Music3,
    Music4
}
