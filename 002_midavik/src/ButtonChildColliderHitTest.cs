/*
 * A child collider turns toward the main camera on Awake and again on Start, and passes its mouse
 * clicks up to the parent object.
 */
using UnityEngine;

public class ButtonChildColliderHitTest : MonoBehaviour {
    
    GameObject _myParentGameObject;
    
	void Awake () {
        _myParentGameObject = transform.parent.gameObject;
        transform.rotation.SetLookRotation(Camera.main.gameObject.transform.position);
        for (int i = 0;i<4;i++)
        {
            transform.LookAt (Camera.main.transform);
        }
	}

    void Start()
    {
        transform.rotation.SetLookRotation(Camera.main.gameObject.transform.position);
        for (int i = 0; i < 4; i++)
        {
            transform.LookAt(Camera.main.transform);
        }
    }
	
    void OnMouseDown(){
        // DontRequireReceiver lets the message go out even when no parent component defines
        // OnMouseDown.
        _myParentGameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
    }
}
