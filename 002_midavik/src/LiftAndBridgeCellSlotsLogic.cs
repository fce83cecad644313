/*
 * Keeps a slot's colour and the cell placed in it. The slot counts as activated only when a cell
 * is present and its colour equals the slot's. For example, a slot of colour 2 is activated by a
 * colour 2 cell, but not by a colour 3 cell or when it is empty.
 */
using UnityEngine;

/// <inheritdoc />
public class LiftAndBridgeCellSlotsLogic
{
    private int _color;
    private InteractiveCell _interactiveCell;

    public LiftAndBridgeCellSlotsLogic(InteractiveLiftAndBridgeCellSlots pInteractiveLiftAndBridgeCellSlots, int pColor)
    {
        _color = pColor;
    }

    public bool isActivated()
    {
        if (_interactiveCell == null)
        {
            return false;
        }

        return _interactiveCell.getColor() == _color;
    }

    public void putObject(InteractiveCell pInteractiveCell)
    {
        _interactiveCell = pInteractiveCell;
    }

    public bool isEmptySlot()
    {
        return _interactiveCell == null;
    }

    public int getColor()
    {
        return _color;
    }
}
