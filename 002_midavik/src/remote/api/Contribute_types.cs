/*
 * Plain data classes that JsonReader fills from the contributions reply by matching JSON keys to
 * public field names. HallOfFame also reuses Highscores and Member.
 */
namespace remote.api
{
public class Contribute
{
    public float _current_timestamp;
    public Contributed contributed;
    public World world;
    public Highscores[] highscores;
    public Member member;
    public Contribute()
	{
	}
}
public class Contributed
{
    public long contributed;
    public int crystals;
    public string leaderboard;
    public int medals;
    public long new_energy;
    public long old_energy;
}
public class World
{
    public int contributions;
    public int contributors;
    public long energy;
}

/// <summary>
/// Each board entry, each friend entry and the player's own entry share the Member shape.
/// </summary>
public class Highscores
{
    public Member[] board;
    public Member[] friends;
    public Member member;
    public string name;
}
public class Member
{
    public string member;
    public string name;
    public int rank;
    public long score;
}
}
