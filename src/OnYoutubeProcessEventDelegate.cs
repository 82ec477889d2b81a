/// <summary>
/// Callback that receives one PlayYoutubeEvent value, such as StartPlay or an error stage.
/// </summary>
public delegate void OnYoutubeProcessEventDelegate(PlayYoutubeEvent e);
