/*
 * Flips the renderer's material main texture between two render textures every frame, starting
 * with B on the first Update.
 */
using UnityEngine;

public class SwitchTextureEveryFrame : MonoBehaviour {

	public RenderTexture switchTextureA;
	public RenderTexture switchTextureB;

	private Material _myMaterial;
	private bool _isSecond;

	private void Start() {
		_myMaterial = renderer.material;
	}

	private void Update() {
		if (_isSecond) {
			_myMaterial.mainTexture = switchTextureA;
		} else {
			_myMaterial.mainTexture = switchTextureB;
		}

		_isSecond = !_isSecond;
	}
}
