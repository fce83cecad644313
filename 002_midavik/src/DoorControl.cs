using UnityEngine;

/// <summary>
/// A door of the level. Open, its cells are free to walk (0 in the level grid) and it is neither
/// shown nor hit; closed, its cells hold its ID again. Opening tells the TriggerController, so
/// that triggers waiting for this door fire.
/// </summary>
public class DoorControl : MonoBehaviour
{
    private bool _isOpen;

    public bool isOpen
    {
        get { return _isOpen; }
    }

    public void openOrClose(bool pOpen)
    {
        if (_isOpen == pOpen)
            return;

        _isOpen = pOpen;

        MBInteractiveObject lMBInteractiveObject = GetComponent<MBInteractiveObject>();
        if (lMBInteractiveObject != null && lMBInteractiveObject.interactiveObject != null)
        {
            IInteractiveObject lInteractiveObject = lMBInteractiveObject.interactiveObject;
            LevelGridControl lLevelGridControl = LevelGridControl.getInstance();
            // Cached fields hold the grid x and z in x and z, and the floor in y.
            foreach (Int3 lField in lInteractiveObject.getCachedTakenArea())
            {
                GroundLevel lGroundLevel = lLevelGridControl.getGroundLevel(lField.y);
                if (lGroundLevel != null)
                    lGroundLevel.fillLevelGrid(lField.x, lField.z, pOpen ? 0 : lInteractiveObject.getId());
            }
        }

        foreach (Renderer lRenderer in GetComponentsInChildren<Renderer>())
            lRenderer.enabled = !pOpen;
        foreach (Collider lCollider in GetComponentsInChildren<Collider>())
            lCollider.enabled = !pOpen;

        TriggerController lTriggerController = TriggerController.getInstance();
        if (lTriggerController != null)
            lTriggerController.checkTriggerDoor(gameObject, pOpen);
    }
}
