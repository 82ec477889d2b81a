/// <summary>
/// Stages of fetching and playing a video: bad URL, getting URLs, decryption, play start and
/// finish, with error states.
/// </summary>
public enum PlayYoutubeEvent
{
    ErrorBadUrl, 
    GettingUrls,
    ErrorGettingUrls,
    Decryption,
    DecryptionError,
    StartPlay,
    PlayFinished
}
