/*
 * A trigger action whose constructor overload sets typeOfFactEvent: 0 for door positions and
 * state, 1 for a weapon on/off choice, 2 for an energy value. Door objects are resolved later by
 * initWhenAssetsExist.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionFact : TriggerAction
{
	public int[][] doorPos;
	public bool actionDoorState; //True if open, false if closed
	public GameObject[] doors;
	
	public int typeOfFactEvent; // open or closed 0, switch on or off weapons 1, give energy 2
	
	//For event type 1
	public bool[] switchWeaponChoice;
	public bool selectedSwitchWeapon;


	//For event type 2
	public int energyEventValue;

	public ActionFact (int id, string name, int type, string description, int[][] doorPosParam, bool actionDoorStateParam) : base (id, name, type, description)
	{
		typeOfFactEvent = 0;

		doorPos = doorPosParam;
		actionDoorState = actionDoorStateParam;
	}

	public ActionFact (int id, string name, int type, string description,
	                   int offOrOn, bool[] selectedWeapon) : base (id, name, type, description)
	{

		typeOfFactEvent = 1;
		switchWeaponChoice = selectedWeapon;
		// An offOrOn of 1 gives true; any other value, including 0, gives false.
		selectedSwitchWeapon = offOrOn == 1? true : false;
	}


	public ActionFact (int id, string name, int type, string description,
	                   string energyPlayer) : base (id, name, type, description){

		typeOfFactEvent = 2;
		// int.Parse throws on text that is not an integer, so construction fails on malformed
		// input.
		energyEventValue = int.Parse(energyPlayer);
	}

	/// <summary>
	/// Entries 0 and 1 of each doorPos item go to getGameObject, and entry 2 indexes pGroundLevel.
	/// Null results are skipped, so doors can be shorter than doorPos.
	/// </summary>
	public void initWhenAssetsExist(List<GroundLevel> pGroundLevel){
		// The weapon and energy overloads leave doorPos null, which gives an empty array instead
		// of null.
		if(doorPos == null){
			doors = new GameObject[0];
			return;
		}
		List<GameObject> doors_temp = new List<GameObject>();
		GameObject door;
		for(int i = 0; i < doorPos.Length; i ++){
			door = pGroundLevel[doorPos[i][2]].getGameObject(doorPos[i][0], doorPos[i][1]);
			if(door != null){
				doors_temp.Add(door);
			}
			
		}
		doors = doors_temp.ToArray();
	}
}
