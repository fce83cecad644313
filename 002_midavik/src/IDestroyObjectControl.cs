/*
 * Base for components that remove a placed object: kill is an empty hook for subclasses, and
 * clearGrid releases the object's footprint, found from its rounded x and z position, its ID and
 * its rotation.
 */
using UnityEngine;

public class IDestroyObjectControl : FMonoBehaviour
{
	[HideInInspector]
	public int myID;

	[HideInInspector]
	public int myRotation;

	public virtual void kill(float pDelay = 0f)
	{
	}

	public void clearGrid()
	{
		LevelGridControl gridControl = LevelGridControl.getInstance();
		int gridX = MathTools.getRoundedInt(transform.position.x);
		int gridY = MathTools.getRoundedInt(transform.position.z);
		GridReservationManager gridReservationManager = GridReservationManager.getInstance();
		MBInteractiveObject mbInteractiveObject = gameObject.GetComponent<MBInteractiveObject>();
		bool hasInteractiveObject = mbInteractiveObject != null;
		// The level comes from the interactive object when there is one, otherwise from height in
		// steps of 5: y 12 gives level 2.
		int level = hasInteractiveObject ? mbInteractiveObject.getLevel() : (int)(transform.position.y / 5f);
		int[][] gridAreaOfThisObject = gridControl.determinateGridAreaOfThisObject(gridX, gridY, myID, myRotation);
		for (int i = 0; i < gridAreaOfThisObject.Length; i++)
		{
			// Tiles inside the level are refilled with 0 only for objects without an
			// MBInteractiveObject; objects that have one are unregistered below instead.
			if (gridControl.isTileInsideLevel(gridAreaOfThisObject[i][0], gridAreaOfThisObject[i][1]) && !hasInteractiveObject)
			{
				gridReservationManager.fillTileWithMe(0, gridAreaOfThisObject[i][0], gridAreaOfThisObject[i][1], level, gameObject, false);
			}
		}
		if (mbInteractiveObject != null)
		{
			if (mbInteractiveObject != null && mbInteractiveObject.interactiveObject != null)
			{
				mbInteractiveObject.interactiveObject.unRegister();
				mbInteractiveObject.interactiveObject.unRegisterGhostObject();
			}
		}
	}
}
