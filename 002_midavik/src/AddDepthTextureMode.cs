using UnityEngine;

public class AddDepthTextureMode : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Makes this camera render a depth texture, which shaders that sample scene depth need.
		camera.depthTextureMode = DepthTextureMode.Depth;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
