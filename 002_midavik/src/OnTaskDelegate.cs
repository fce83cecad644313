/// <summary>
/// Raised by a task when it completes or fails; the task passes itself.
/// </summary>
public delegate void OnTaskDelegate(ITask task);
