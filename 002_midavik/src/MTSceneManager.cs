/*
 * Singleton that tracks the current and pending scene and changes level either directly, behind an
 * ITransition, or by loading additively. With a transition, the swap waits for the transition's
 * finishInHandler. That handler unsubscribes itself, loads the level, starts TransitionOut and
 * promotes the pending name to current. The additive path loads first and only then starts
 * TransitionIn. Its handler destroys the objects tagged "ToDestroy" found when the call was made,
 * but leaves _currentScene unchanged.
 */
using UnityEngine;

public class MTSceneManager : Singleton<MTSceneManager> {
	
	#region Scene Info
	string _currentScene;
	string _nextScene;
	#endregion
	
	#region Transition 
	ITransition _currentTransition;
	#endregion

	#region Destruction Management
	GameObject[] _objectsToDestroy;
	#endregion

	//============================================================================
	// Designated MonoBehaviour methods 
	//============================================================================
	#region MonoBehaviour
	void Awake() {
		_currentScene 	= Application.loadedLevelName;
		_nextScene 		= string.Empty;
		
	}

	void OnDestroy() {
		_currentScene 		= null;
		_nextScene 			= null;
		_currentTransition 	= null;
	}
	#endregion

	//============================================================================
	// Getters & Setters
	//============================================================================
	#region Getters & Setters
	string getCurrentScene() {
		return _currentScene;
	}
	#endregion
	
	//============================================================================
	// Public 
	//============================================================================
	#region Scene Management
	public void ChangeScene(string sceneName) {
		// No transition: _currentScene changes at once, before the asynchronous load has finished.
		_currentScene 	= sceneName;
		_nextScene 		= string.Empty;
		Application.LoadLevelAsync(sceneName);
	}	
	
	public void ChangeScene(string sceneName, ITransition transition) {
		// A null transition throws before any state changes.
		if(transition == null) {
			throw new UnityException("Transition not defined");
		}
		_nextScene 			= sceneName;
		_currentTransition 	= transition;
		
		// The handler removes itself once it has run, so reusing one transition object fires
		// onSceneSwap once per call.
		_currentTransition.finishInHandler += onSceneSwap;
		_currentTransition.TransitionIn();
	}

	public void ChangeSceneAdditively(string sceneName, ITransition transition, bool asynch = true) {
		if(transition == null) {
			throw new UnityException("Transition not defined");
		}
		Application.backgroundLoadingPriority = ThreadPriority.High;
		
		_nextScene = sceneName;
		_currentTransition = transition;

		// Tagged objects are collected before the load is requested, so the scene being loaded
		// adds nothing to this list.
		_objectsToDestroy = GameObject.FindGameObjectsWithTag("ToDestroy");

		if(asynch) {
			StartCoroutine(loadAdditively());
		} else {
			loadAdditivelySync();
		}		
	}
	#endregion	

	//============================================================================
	// Private 
	//============================================================================
	#region Scene Management
	void onSceneSwap() {
		_currentTransition.finishInHandler -= onSceneSwap;
		Application.LoadLevel(_nextScene);

		_currentTransition.TransitionOut();
		_currentScene 	= _nextScene;
		_nextScene 		= string.Empty;
	}		

	void loadAdditivelySync() {
		Application.LoadLevelAdditive(_nextScene);
		
		_currentTransition.finishInHandler 	+= onSceneSwapWithCleanUp;
		_currentTransition.TransitionIn();
	}
	
	System.Collections.IEnumerator loadAdditively() {
		// Waits for the asynchronous additive load before subscribing and starting TransitionIn,
		// so the transition covers only the cleanup step.
		AsyncOperation asynAdditivelyLoading = Application.LoadLevelAdditiveAsync(_nextScene);
		yield return asynAdditivelyLoading;	
		
		_currentTransition.finishInHandler 	+= onSceneSwapWithCleanUp;
		_currentTransition.TransitionIn();
	}

	void onSceneSwapWithCleanUp() {
		_currentTransition.finishInHandler -= onSceneSwapWithCleanUp;
		// Object.Destroy removes each object at the end of the frame. The array is then dropped,
		// so a later call gathers a fresh set.
		foreach(GameObject objToDestroy in _objectsToDestroy)	{
			Object.Destroy(objToDestroy);
		}
		_objectsToDestroy 				=	null;
		_currentTransition.TransitionOut();
		_nextScene 						= string.Empty;

	}		
    #endregion
}
