/*
 * Drives a character preview: while W is held it crossfades to the walk animation, turns smoothly
 * to the main camera's heading and moves forward at 1.5 units per second, otherwise it plays idle.
 */
using UnityEngine;

public class FxSimpleController : MonoBehaviour {

	public Animation _animation;
	// Use this for initialization
	private void Start () {
		_animation["Character_Player_Boy_walk"].speed = 1.5f;
		_animation.Play("Character_Player_Boy_idle");
	}
	
	// Update is called once per frame
	private void Update () {
		if (Input.GetKey(KeyCode.W))
		{
			_animation.CrossFade("Character_Player_Boy_walk");
			
			// Adding and then subtracting the position leaves just the camera root's forward
			// vector as the look direction.
			Quaternion newRot =  Quaternion.LookRotation((transform.position + CameraSelection.getMainCameraRoot().transform.forward) - transform.position);
			
			transform.rotation = Quaternion.Slerp(transform.rotation, newRot, Time.deltaTime * 6);
			// Keeps only the yaw so a tilted camera never pitches or rolls the character.
			transform.eulerAngles = new Vector3(0,transform.eulerAngles.y, 0);
			
			
			transform.position = transform.position + transform.forward*Time.deltaTime*1.5f;
		}
		else
		{
			_animation.CrossFade("Character_Player_Boy_idle");
		}
	}
}
