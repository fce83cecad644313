using UnityEngine;

//base class for special abilities used in tutorial
public class BaseAbility : MonoBehaviour {

	/// <summary>
	/// Callback for subclasses to invoke when the ability finishes.
	/// </summary>
	public System.Action onComplete;

	public virtual void run(){
	}

	public virtual void run(Vector3 pDir, float pTime){
	}

	/// <summary>
	/// Subclasses must override this; the base version throws.
	/// </summary>
	public virtual bool inProgress(){
		throw new System.NotImplementedException("inProgress should be overriden");
	}

}
