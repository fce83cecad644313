using UnityEngine;

/// <summary>
/// Empty MonoBehaviour with no per-frame work.
/// </summary>
public class BaseWeaponEffect : MonoBehaviour {

    public BaseWeaponEffect()
    {
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
