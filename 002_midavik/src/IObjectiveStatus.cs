/// <summary>
/// Marks a class that holds the progress of a level's objectives.
/// </summary>
public interface IObjectiveStatus
{
}
