using UnityEngine;

/// <summary>
/// Only holds tuning fields for the inspector; its methods have no body.
/// </summary>
public class EnemyLOSRandomMovement : MonoBehaviour {
	public float maximumAngle = 20;
	public float timeToWave = 2;
    
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
