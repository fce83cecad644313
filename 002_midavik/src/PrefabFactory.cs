using FAssert;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PrefabFactory
{
    private Dictionary<string, WeakReference> cache = new Dictionary<string, WeakReference>();
    
	/// <summary>
	/// Get the objects of the specific filename from the Resources and cache it.
	/// This is useful for all kind of prototypes. (like a TextAsset)
	/// </summary>
	/// <returns>Returns the object from Resources.Load.</returns>
	/// <param name="path">The path to the Resources. (without the Resources)</param>
	public UnityEngine.Object GetPrototype (string path)
	{
		return GetPrototype<UnityEngine.Object>(path);
	}
	
	/// <summary>
	/// Get the objects of the specific filename from the Resources and cache it.
	/// Use this for components or other spefific types.
	/// </summary>
	/// <returns>Returns the object from Resources.Load.</returns>
	/// <param name="path">The path to the Resources. (without the Resources)</param>
	/// <typeparam name="T">The 1st type parameter. Atleast a UnityEngine.Object</typeparam>
	public T GetPrototype<T> (string path) where T : UnityEngine.Object
	{
		if (path == null)
		{
			return null;
		}
		T result;
		WeakReference weakReference;
		this.cache.TryGetValue (path, out weakReference);
		if (weakReference != null)
		{
			// The cached entry is used only while its target is alive and the Unity object still
			// compares non-null after a destroy. Otherwise the entry is dropped and the asset is
			// loaded again.
			if (weakReference.IsAlive && (weakReference.Target as T) != (UnityEngine.Object)null)
			{
				return (weakReference.Target as T);
			}
			this.cache.Remove (path);
		}
		// A failed load or a type mismatch gives null, and that null is cached too. The next call
		// finds it dead and loads again.
		result = (Resources.Load (path) as T);
		weakReference = new WeakReference (result);
		this.cache [path] = weakReference;
		return result;
	}
	
	/// <summary>
	/// Destroys all prototypes.
	/// </summary>
	public void DestroyAllPrototypes ()
	{
		foreach (var pair in cache)
		{
			if (pair.Value != null && pair.Value.IsAlive && pair.Value.Target as UnityEngine.Object != null
				&& !(pair.Value.Target is UnityEngine.GameObject))
			{
				Resources.UnloadAsset(pair.Value.Target as UnityEngine.Object);
			}
		}
		this.cache = new Dictionary<string, WeakReference> ();
	}
	
	/// <summary>
	/// Destroys the prototype.
	/// </summary>
	/// <param name="path">Path of the object</param>
	/// <param name="removeFromCache">Remove from cache or not. It depends what you want to do.</param>
	public void DestroyPrototype (string path, bool removeFromCache = true)
	{
		WeakReference weakReference;
		this.cache.TryGetValue (path, out weakReference);
		if (weakReference != null)
		{
			if (weakReference.IsAlive && weakReference.Target as UnityEngine.Object != null)
			{
				Resources.UnloadAsset(weakReference.Target as UnityEngine.Object);
				// With removeFromCache false the entry stays but points at nothing, so the next
				// GetPrototype loads the asset again.
				weakReference.Target = null;
			}
			if (removeFromCache)
			{
				cache.Remove(path);
			}
		}
	}
}
