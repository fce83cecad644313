/// <summary>
/// What kind of round a GamePlayContext starts: the tutorial, or a mission of the story.
/// </summary>
public enum GamePlayType
{
	TUTORIAL,
	STORY_MODE
}
