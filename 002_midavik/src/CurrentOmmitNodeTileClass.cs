/*
 * Holds a two-int position, a node ID and an active flag, defaulting to (-1, -1), 0 and false.
 */
using UnityEngine;

public class CurrentOmmitNodeTileClass {

    public int[] myPosition;
    public int replacingNodeWithID;
    public bool isActive;

	public CurrentOmmitNodeTileClass()
    {
        myPosition = new int[2] { -1, -1 };
        replacingNodeWithID = 0;
        isActive = false;
	}
	
}
