/*
 * When the scene loads, hands its main camera to the SceneFadeTranstion on the Facade object as
 * nextCamera and disables that camera. Nothing happens when Facade or that component is absent.
 */
using UnityEngine;

public class SceneCameraKeeper : MonoBehaviour {
	
	void Awake() {
		GameObject facade = Main.FindGameObject("Facade");

		// Unity's bool conversion is false for a missing or destroyed object.
		if ( (bool)facade ){
            SceneFadeTranstion t = facade.GetComponent<SceneFadeTranstion>();
            if (t != null)
            {
                string msg = string.Empty;
                if (t.nextCamera) msg += "next:" + t.nextCamera.name + ",\t";
                if (t.lastCamera) msg += "last:" + t.lastCamera.name + ",\t";
                if (Camera.main) msg += "main:" + Camera.main.name + ",\t";
                if (Camera.current) msg += "current:" + Camera.current.name + ",\t";
                
                t.nextCamera = Camera.main;
                Camera.main.enabled = false;
            }

            
            
		}
	}
}
