using System;
using UnityEngine;

/// <summary>
/// Plays a YouTube video in the device's media player and reports each stage through the callback.
/// Only watch addresses (youtube.com/watch?v=ID) are taken. Playing needs the video's stream
/// addresses from the video service, which this build has no access to, so getting them fails; the
/// player then removes itself, so that a later press can start a new one.
/// </summary>
public class PlayYoutubeFromDeviceMediaPlayer : MonoBehaviour
{
	protected OnYoutubeProcessEventDelegate m_OnEvent;

	public void PlayVideo(string url, OnYoutubeProcessEventDelegate onEvent)
	{
		m_OnEvent = onEvent;

		if (GetVideoId(url) == string.Empty)
		{
			Report(PlayYoutubeEvent.ErrorBadUrl);
		}
		else
		{
			Report(PlayYoutubeEvent.GettingUrls);
			Report(PlayYoutubeEvent.ErrorGettingUrls);
		}

		Destroy(this);
	}

	protected string GetVideoId(string url)
	{
		Uri uri;
		if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !uri.Host.EndsWith("youtube.com", StringComparison.OrdinalIgnoreCase))
		{
			return string.Empty;
		}

		foreach (string part in uri.Query.TrimStart('?').Split('&'))
		{
			if (part.StartsWith("v=") && part.Length > 2)
			{
				return part.Substring(2);
			}
		}
		return string.Empty;
	}

	protected void Report(PlayYoutubeEvent e)
	{
		if (m_OnEvent != null)
		{
			m_OnEvent(e);
		}
	}
}
