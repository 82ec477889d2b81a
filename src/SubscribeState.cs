/// <summary>
/// Newsletter signup states: no internet, bad email, sending, subscribed and done.
/// </summary>
public enum SubscribeState
{
	NoInternet,
	BadEmail,
	Sending,
	Subscribed,
	Done
}
