/*
 * Wraps a cell slot that holds at most one InteractiveCell; it counts as activated when that
 * cell's colour matches the slot's colour, with the state kept in LiftAndBridgeCellSlotsLogic.
 */
using UnityEngine;

/// <inheritdoc />
public class InteractiveLiftAndBridgeCellSlots : IInteractiveObject
{
    public const string CELL_IS_TAKEN_OFF = "CELL_IS_TAKEN_OFF";
    private LiftAndBridgeCellSlotsLogic _liftAndBridgeCellSlotsLogic;

    /// <inheritdoc />
    public InteractiveLiftAndBridgeCellSlots(int pId, int pType, int pRotation, GameObject pGameObject, int lColor) : base(pId, pType, pRotation, pGameObject)
    {
        _liftAndBridgeCellSlotsLogic = new LiftAndBridgeCellSlotsLogic(this, lColor);
    }

    public bool iAmOccupied()
    {
        return !_liftAndBridgeCellSlotsLogic.isEmptySlot();
    }

    public bool isActivated()
    {
        return _liftAndBridgeCellSlotsLogic.isActivated();
    }

    /// <summary>
    /// Passing null empties the slot and first dispatches CELL_IS_TAKEN_OFF. Putting a cell
    /// dispatches nothing, and a new cell replaces any previous one.
    /// </summary>
    public void putObject(InteractiveCell pInteractiveCell)
    {
        if (pInteractiveCell == null)
        {
            dispatchEvent(CELL_IS_TAKEN_OFF);
        }

        _liftAndBridgeCellSlotsLogic.putObject(pInteractiveCell);
    }
}
