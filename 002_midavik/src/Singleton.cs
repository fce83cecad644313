/*
 * Gives lazy access to a scene object of type T. The first read of Instance searches the scene and
 * caches the result, and it throws if no such object exists.
 */
using UnityEngine;

/// <summary>
/// Singleton.
/// </summary>
public class Singleton<T> : MonoBehaviour where T:MonoBehaviour{
	
	protected static T instance;
	
	public static T Instance {
		get{
			if(instance == null){
				instance = (T)GameObject.FindObjectOfType(typeof(T));
				if(instance == null){
					throw new UnityException("An instance of: "+typeof(T)+" not exist");
				}
			}			
			return instance;
		}
	}
}
