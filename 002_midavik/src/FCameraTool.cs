using UnityEngine;

public class FCameraTool 
{
	public FCameraTool ()
	{
	}
	
	/** 
	 * This method will apply a collision mesh to know which objet is under mouse finger.
	 * This make possible to use touch event on device.
	 * @plock true will create the collision mesh, otherwise will remove it.
	 */
	public static void lockMouseClick(bool plock)
	{
		// Finds an overlay made by an earlier lock call by its instantiated name, so unlocking can
		// destroy it.
		Transform rCoverView = CameraSelection.getMainCameraRoot().transform.Find("coverCollisionView(Clone)");
		GameObject rCoverViewGameObject = null;

		if(rCoverView != null)
		{
			rCoverViewGameObject = rCoverView.gameObject;
		}
		
		// Locking again keeps an existing overlay instead of stacking another
		// copy.
		if(plock && rCoverViewGameObject == null)
		{
			// Placed one unit in front of the camera root and parented to it so it follows the
			// camera, then turned to face the camera.
			rCoverViewGameObject = GameObjectFactory.InstantiateWithDebug(Resources.Load("Triggers/coverCollisionView"), 
                               CameraSelection.getMainCameraRoot().transform.position + CameraSelection.getMainCameraRoot().transform.forward,Quaternion.identity) as GameObject;

			rCoverViewGameObject.transform.parent = CameraSelection.getMainCameraRoot().transform;
			rCoverViewGameObject.transform.LookAt(CameraSelection.getMainCameraRoot().transform.position);
 		}
		else if(!plock)
		{
			if(rCoverViewGameObject != null)
			{
				GameObject.Destroy(rCoverViewGameObject);
			}
		}
		
	}
}
