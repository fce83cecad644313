/// <summary>
/// A popup that wants to know when its opening transition has finished.
/// </summary>
public interface IPopupTransitionHelper
{
	void OnTransitionInDone();
}
