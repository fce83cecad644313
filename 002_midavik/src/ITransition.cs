/// <summary>
/// A scene transition: TransitionIn covers the screen and raises finishInHandler when it is
/// covered, TransitionOut uncovers it and raises finishOutHandler.
/// </summary>
public interface ITransition
{
	event OnTrasitionDelegate finishInHandler;
	event OnTrasitionDelegate finishOutHandler;

	void TransitionIn();
	void TransitionOut();
}
