/*
 * Tracks touch pointers once per frame in a static list plus a "main" pointer, keeping one live
 * component as the instance. Both accessors call Update first, and a frame-count guard makes the
 * work run at most once per frame however many callers ask. New touches are taken only when they
 * start on the game screen and not over UI, and the newest such touch becomes the main pointer. A
 * released pointer stays flagged as up for one frame and is removed on the next.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using UnityEngine;

public class GameplayInput : MonoBehaviour {
	static InputPointer mainInputPointer;
	
	public static InputPointer MainInputPointer
	{
		get 
		{
			// Refreshes before returning, so callers read this frame's state even if this
			// component's Update has not run yet.
			if(instance) instance.Update();
			return mainInputPointer; 
		}
	}
	
	
	static readonly List<InputPointer> inputPointers = new List<InputPointer>(10);
	/// <summary>
	/// A read-only view over the same list, so callers see every update but cannot change it.
	/// </summary>
	static readonly ReadOnlyCollection<InputPointer> inputPointersRO = new ReadOnlyCollection<InputPointer>(inputPointers);
	
	
	public static ReadOnlyCollection<InputPointer> InputPointers 
	{
		get 
		{
			if(instance) instance.Update();
			return inputPointersRO; 
		}
	}

	/// <summary>
	/// Empties the list and puts the main pointer into an inactive state with id -1.
	/// </summary>
	public static void ResetAllPointsrs()
	{
		inputPointers.Clear();
		mainInputPointer.initialPosition = Vector2.zero;
		mainInputPointer.previousPosition = Vector2.zero;
		mainInputPointer.currentPosition = Vector2.zero;
		mainInputPointer.active = false;
		mainInputPointer.down = false;
		mainInputPointer.up = false;
	
		mainInputPointer.id = -1;
		mainInputPointer.time = 0f; // -> +=deltaTime
	}
private void Awake()
	{
		ResetAllPointsrs();
	}
	
	void OnDisable()
	{
		// Frees the static slot so another enabled component can claim it in its next Update.
		if(instance == this)
		{
			instance = null;
		}
		ResetAllPointsrs();
	}
	
	static GameplayInput instance = null;
	static int lastUpdate = 0;
	
	private void Update()
	{
		if(instance == null)
		{
			instance = this;
			ResetAllPointsrs();
		}
		
		// Guards against a second run in the same frame when an accessor has already triggered
		// Update.
		if(lastUpdate == Time.frameCount) return;
		lastUpdate = Time.frameCount;
		
		
		Touch touch;
		Touch[] touches = Input.touches;
		// Clears the per-frame flags first; only touches reported this frame set them again.
		for(int i = 0, imax = inputPointers.Count; i < imax; ++i)
		{
			var it = inputPointers[i];
			it.active = it.down = it.up = false;
			inputPointers[i] = it;
			
		}
		mainInputPointer.active = mainInputPointer.up = mainInputPointer.down = false;
		
		
		float deltaTime = Time.deltaTime;
		for(int touchNr = 0, touchesNr = touches.Length; touchNr < touchesNr; ++touchNr)
		{
			
			touch = touches[touchNr];
			if(touch.phase == TouchPhase.Began)
			{
				if(GFTools.IsOnGameScreen(touch.position))
				if(RayCastHelper.getTargetOnUI(touch.position) == null) //26.07.14 touches on UI
				{
					InputPointer newPointer = new InputPointer();
					newPointer.initialPosition = touch.position;
					newPointer.previousPosition = touch.position;
					newPointer.currentPosition = touch.position;
					newPointer.active = true;
					newPointer.down = true;
					newPointer.id = touch.fingerId;
					newPointer.time = 0f;
					mainInputPointer = newPointer;
					// Drops any stale pointer with the same finger id, so each id appears once in
					// the list.
					RemovePointerWithID(newPointer.id);
					
					inputPointers.Add(newPointer);
				}
			}
			else
			{
				// Touches in other phases update only a pointer already tracked; fingers that
				// began off-screen or over UI have none and are ignored.
				for(int i = 0, imax = inputPointers.Count; i < imax; ++i)
				{
					InputPointer it = inputPointers[i];
					if(it.id == touch.fingerId)
					{
						it.previousPosition = it.currentPosition;
						it.currentPosition = touch.position;
						// Ended or Canceled marks the pointer as up and inactive; Moved and
						// Stationary keep it active while its time grows.
						it.up = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
						it.active = !it.up;
						it.time += deltaTime;
						inputPointers[i] = it;
						
						if(it.id == mainInputPointer.id)
						{
							mainInputPointer = it;
						}
						break;
					}
				}
			}
		}
		
		
		// Removes pointers that are neither active nor up, e.g. a finger lifted in frame N stays
		// as up, then is removed in frame N+1 when no touch refreshes it; the index and bound step
		// back after each removal.
		for(int i = 0, imax = inputPointers.Count; i < imax; ++i)
		{
			if(!inputPointers[i].active) 
			{
				if(!inputPointers[i].up)
				{
					inputPointers.RemoveAt(i); --i; --imax;
				}
			}
		}
		
		// Keeps the main pointer's id while it is active or just released, then resets it to -1.
		if(!mainInputPointer.active && !mainInputPointer.up)
		{
			mainInputPointer.id = -1;
		}
	}

	static void RemovePointerWithID(int id)
	{
		for(int i = 0, imax = inputPointers.Count; i < imax; ++i)
		{
			if(inputPointers[i].id == id) 
			{
				inputPointers.RemoveAt(i);
				break;
			}
		}
	}
}
