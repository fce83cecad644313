/*
 * A component whose OnDisable handler has an empty body.
 */
using UnityEngine;

public class DebugGame : MonoBehaviour {
	
	void OnDisable() {
	}
}
