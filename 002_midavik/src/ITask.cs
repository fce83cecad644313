/// <summary>
/// A unit of work that MTTaskManager runs: Execute starts it, and it raises complete (or fail) with
/// itself when it is done.
/// </summary>
public interface ITask
{
	event OnTaskDelegate complete;
	event OnTaskDelegate fail;

	void Execute();
}
