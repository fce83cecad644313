/*
 * Runs ITask objects grouped by level and, within a level, by priority. AddTask files each task
 * under a level, the current one by default, in a list kept sorted by ascending priority. It also
 * indexes the task by hash code and listens for its completion. StartTasks executes the
 * lowest-priority group of the current level. Each completion removes its task and, when the front
 * task's priority differs, executes the next group. An emptied level gives way to the lowest
 * remaining level key.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

public class MTTaskManager : MonoBehaviour {
	
	/// <summary>
	/// Sorts by ascending priority. List.Sort is not stable, so tasks of equal priority may change
	/// order.
	/// </summary>
	public class SortTasks : IComparer<TaskWrapper> {
		public int Compare(TaskWrapper one, TaskWrapper two) {
			if(one.priority > two.priority)
				return 1;
			if(one.priority < two.priority)
				return -1;
			return 0;
		}
	}
	
	public struct TaskWrapper {
		public int 			priority;
		public ITask 	task;
	}

	int _currentQueueLevel;
	int _currentPriority;

	bool _isRunning;
	
	public int 
	QueueLevel {
		get { return _currentQueueLevel; }
	}

	Dictionary<int, List<TaskWrapper>> _levels 					= new Dictionary<int, List<TaskWrapper>>();
	Dictionary<int, TaskWrapper>	   _hashToWrapper 				= new Dictionary<int, TaskWrapper>();

	void OnDestroy() {
		_levels.Clear();
		_levels 			= null;

		_hashToWrapper.Clear();
		_hashToWrapper 		= null;
	}

	public bool 
	isIdle() {
		return !_isRunning;
	}
	
	public	void 
	StartTasks() {
		if(_isRunning)
			return;
		
		List<TaskWrapper> tasks;
		if(_levels.TryGetValue(_currentQueueLevel,out tasks)) {
			_currentPriority = tasks[0].priority;
			nextPriority(tasks);
			_isRunning = true;
		}
	}
	
	public	void 
	AddTask(ITask task, int priority = 0, int level = -1) {
		if(task == null) {
			throw new UnityException("Task is not defined");
		}
		
		List<TaskWrapper> tasks;
		TaskWrapper wrapper;

		int currentlevel	= level < 0 ? _currentQueueLevel : level;
		// Negative priorities are clamped to 0; for example, -3 runs with the 0 group.
		priority 			= Mathf.Max(priority, 0);

		if(!_levels.TryGetValue(currentlevel,out tasks)) {
			tasks = new List<TaskWrapper>();
			_levels.Add(currentlevel,tasks);
		}

		wrapper.priority 	= priority;
		wrapper.task 		= task;
		// Keyed by GetHashCode. Dictionary.Add throws if the same task, or another with an equal
		// hash, is already registered.
		_hashToWrapper.Add(task.GetHashCode(), wrapper);

		task.complete		+= onTaskComplete;
		task.fail			+= onTaskFail;
		
		tasks.Add(wrapper);
		tasks.Sort(new SortTasks());
	}

	public	void 
	RemoveTask(ITask task){

	}
	
	public	void 
	PauseTasks() {
		// Only clears the flag. Completions still advance the queue, and StartTasks afterwards
		// re-executes the current level's front group.
		if(_isRunning) {
			_isRunning = false;
		}
	}
	
	public	void 
	ResumeTasks() {
		
	}

	public	void 
	Flush() {

	}

	void 
	onTaskComplete(ITask task) {

		List<TaskWrapper> tasks;
		if(_levels.TryGetValue(_currentQueueLevel,out tasks)) {

			TaskWrapper matchWrapper;
			_hashToWrapper.TryGetValue(task.GetHashCode(), out matchWrapper);

			if(matchWrapper.task == null)
				return;


			tasks.Remove(matchWrapper);
			_hashToWrapper.Remove(task.GetHashCode());

			// Only the front task is inspected: if it still has the current priority, its group is
			// not finished and nothing new runs.
			foreach(TaskWrapper wrapper in tasks) {
				if(wrapper.priority != _currentPriority) {
					_currentPriority = wrapper.priority;
					nextPriority(tasks);					
				}
				return;
			}
			nextLevel();
		} else {
			Flush();
			_isRunning 	= false;
		}
	}

	void onTaskFail(ITask task) {

	}

	/// <summary>
	/// Executes every task whose priority equals _currentPriority and returns the first
	/// different priority after them, or -1.
	/// </summary>
	int 
	nextPriority(List<TaskWrapper> tasks) {

		int newPriority = -1;

		int len = tasks.Count;
		// If nothing matches _currentPriority, no task is executed.
		TaskWrapper wrapper;
		List<TaskWrapper> matched = new List<TaskWrapper>();
		for(int i = 0; i < len; i++) {
			wrapper	= tasks[i];
			if(wrapper.priority == _currentPriority) {
				matched.Add(wrapper);
			} else { 
				newPriority = wrapper.priority;
				break;
			}
		}
		
		foreach(TaskWrapper match in matched)
			match.task.Execute();
		return newPriority;
	}
	
	void 
	nextLevel() {
		_currentPriority = 0;
		_levels.Remove(_currentQueueLevel);
		
		if(_levels.Count == 0) {
			_currentQueueLevel 	= 0;
			_isRunning 			= false;
		} else {
			List<TaskWrapper>	tasks;
			// Keys are sorted ascending so the lowest remaining level runs next; for example, with
			// levels 3 and 1 left, level 1 runs.
			ArrayList  levelList = new ArrayList(_levels.Keys);
			levelList.Sort();

			_currentQueueLevel 	= (int)levelList[0];
			tasks			 	= _levels[_currentQueueLevel];
			
			_currentPriority = tasks[0].priority;
			nextPriority(tasks);
		}
	}

}
