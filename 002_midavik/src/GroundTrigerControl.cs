using UnityEngine;

/// <summary>
/// A pressure plate: while something stands on it, the doors it is linked to are open.
/// </summary>
public class GroundTrigerControl : MonoBehaviour
{
    private DoorControl[] _myTargetDoorControls = new DoorControl[0];

    /// <summary>
    /// Links the doors at the given cells ({x, z} or {x, z, floor}; without a floor the previous
    /// entry's floor is kept, starting at floor 0). Cells without a door are left out.
    /// </summary>
    public void setTheTargetDoor(int[][] pTargetDoors)
    {
        LevelGridControl lLevelGridControl = LevelGridControl.getInstance();
        GroundLevel lGroundLevel = lLevelGridControl.getGroundLevel(0);

        _myTargetDoorControls = new DoorControl[pTargetDoors.Length];
        for (int i = 0; i < pTargetDoors.Length; i++)
        {
            if (pTargetDoors[i].Length > 2)
                lGroundLevel = lLevelGridControl.getGroundLevel(pTargetDoors[i][2]);

            GameObject lTargetObject = lGroundLevel != null ? lGroundLevel.getGameObject(pTargetDoors[i][0], pTargetDoors[i][1]) : null;
            if (lTargetObject == null || lTargetObject.GetComponent<DoorControl>() == null)
            {
                Debug.LogWarning("GroundTrigerControl -> setTheTargetDoor: no door at the linked cell");
                continue;
            }

            _myTargetDoorControls[i] = lTargetObject.GetComponent<DoorControl>();
        }
    }

    public void turnOnOffTrigger(bool pIsOn)
    {
        foreach (DoorControl lDoorControl in _myTargetDoorControls)
        {
            if (lDoorControl != null)
                lDoorControl.openOrClose(pIsOn);
        }
    }
}
