/*
 * Parsed leaderboard reply; highscores reuses the Highscores and Member shapes.
 */
namespace remote.api
{
public class HallOfFame
{
    public float _current_timestamp;
    public string[] failed;
    public Highscores[] highscores;
    public HallOfFame()
	{
	}
}
}
