using UnityEngine;

/// <summary>
/// This component destroys its whole GameObject once destroyAfter seconds have passed.
/// </summary>
public class DestroyDelay : MonoBehaviour {

	public float destroyAfter = 5f;


	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		destroyAfter -= Time.deltaTime;

		if( destroyAfter < 0)
		{
			Destroy(gameObject);
		}

	}
}
