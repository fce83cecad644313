/*
 * Declares a parameterless constructor and a connectObject method that takes an interactive
 * object. Neither has a body, so creating the class or calling connectObject changes no state.
 */
using UnityEngine;

public class ShieldOverchargerLogic {
	//---------------------------------------------------------------------------------------------
	//---------------------------------------------------------------------------------------------
	//--------------------------------- PUBLIC METHODS --------------------------------------------
	//---------------------------------------------------------------------------------------------
	//---------------------------------------------------------------------------------------------
	public ShieldOverchargerLogic() {
	}

	public void connectObject(IInteractiveObject pInteractiveObject) {

	}
}
