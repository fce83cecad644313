/*
 * A static cache of resources loaded by path; the first request loads the resource and can
 * instantiate and destroy one copy.
 */
using System.Collections;
using UnityEngine;

public class PrefabRetriever {
	private static Hashtable map = new Hashtable();
	
	public static Object GetPrefab(string path, bool preinstantiate = false) {
		if (map.ContainsKey(path))
			return map[path] as Object;

		Object o = Resources.Load(path);
		map[path] = o;
		
		if (preinstantiate) {
			UnityEngine.Object.Destroy(GameObjectFactory.InstantiateWithDebug(o));
		}
		
		return o;
	}
	
	public static void Clean() {
		map.Clear();
	}
	
}
