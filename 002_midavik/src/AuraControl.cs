/*
 * Spins its object about axis at speed degrees per second and scrolls the material's main texture
 * offset upward by 0.7 per second, using the Transform and Renderer cached in Start.
 */
using UnityEngine;

public class AuraControl : MonoBehaviour 
{
	public float speed = 100;
	public Vector3 axis = new Vector3(0,1,0);
	
	Transform _myTransform;
    Renderer _myRenderer;
	 	
	// Use this for initialization
	void Start () 
    {
		_myTransform = gameObject.GetComponent<Transform>();
        _myRenderer = renderer;
	}
	
    // Update is called once per frame
    void Update()
    {
        _myTransform.Rotate(axis * speed * Time.deltaTime);

        Vector2 offset = new Vector2(_myRenderer.material.mainTextureOffset.x, _myRenderer.material.mainTextureOffset.y + 0.7f * Time.deltaTime);
        _myRenderer.material.mainTextureOffset = offset;
    }
}
