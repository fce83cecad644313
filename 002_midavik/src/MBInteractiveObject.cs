using UnityEngine;

/// <summary>
/// The component that links a level GameObject to its IInteractiveObject, so that code holding
/// only the GameObject reaches the grid object (its id, level and taken fields).
/// </summary>
public class MBInteractiveObject : MonoBehaviour
{
    public IInteractiveObject interactiveObject;

    public int getLevel()
    {
        return interactiveObject.getLevel();
    }
}
