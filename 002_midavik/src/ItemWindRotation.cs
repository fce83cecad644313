/*
 * Spins an object about the world up axis once beginRotation unlocks it, and after stop eases it
 * back to the rotation recorded in Awake before removing this component.
 */
using UnityEngine;

public class ItemWindRotation : MonoBehaviour {

	public Vector3 	rotation 	= new Vector3(0.3f, 0.2f, 0.3f);

	private bool 	_lock = true;
	private bool 	_stop;

	private float 	_initSmooth;
	private float 	_currentSmooth;
	private Quaternion  _initRotation;

	// Use this for initialization
	void Awake () {		
		_initRotation = transform.rotation;		
		// The rotation is stored before these small tilts, so stopping returns to the untilted
		// pose.
		transform.Rotate(Vector3.left*0.3f);
		transform.Rotate(Vector3.forward*0.3f);		
	}
	
	public void beginRotation(){		
		_lock = false;
	}
	
	public void stop(float pSmooth){
		_stop = true;
		_initSmooth = pSmooth;
		_currentSmooth = 0;
	}
	
	private void destroyMe(){		
		transform.rotation = _initRotation;
		Destroy(this);
	}
	
	void Update () {
		if(_stop){
			// Moves half the remaining angle each frame, and after pSmooth seconds destroyMe snaps
			// to the exact stored rotation.
			transform.rotation = Quaternion.Lerp(transform.rotation, _initRotation, 0.5f);
			_currentSmooth += Time.deltaTime;
			if(_currentSmooth > _initSmooth){
				destroyMe();
			}
			return;			
		}
		if(_lock){
			return;			
		}

		// AngleAxis takes degrees, so pi times 18 gives about 56.5 degrees per second.
		transform.rotation = Quaternion.AngleAxis(Mathf.PI*Time.deltaTime*18, Vector3.up) * transform.rotation;

	}
}
