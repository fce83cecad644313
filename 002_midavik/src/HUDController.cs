/*
 * Moves the four element attack buttons and the crystal and replicator counters under the
 * containers that match the current control layout. The move runs at Start and again each time the
 * "elementaAttackButtonsLayoutChange" event fires. The left layout sends the counters to the
 * bottom right container, while the center and right layouts send them to the bottom left.
 */
using UnityEngine;
using Garravel;
using Garravel.NGUI;

public class HUDController : MonoBehaviour {

    public Transform fireButton;
    public Transform windButton;
    public Transform waterButton;
    public Transform earthButton;

    public Transform leftContainer;
    public Transform centerContainer;
    public Transform rightContainer;

    public Transform crystalsCounter;
    public Transform replicatorsCounter;
    public Transform countersBottomLeftContainer;
    public Transform countersBottomRightContainer;

    void Start()
    {
        MoveButtonsToValidContainer();
    }

    void OnEnable()
    {
        GameGlobalEventDispatcher dispatcher = GameGlobalEventDispatcher.Instance;
        dispatcher.addEventListener("elementaAttackButtonsLayoutChange", OnLayoutChange);
    }

    void OnDisable()
    {
        GameGlobalEventDispatcher dispatcher = GameGlobalEventDispatcher.Instance;
        // Skips removal when the dispatcher no longer exists, which can happen during teardown.
        if (dispatcher != null)
        {
            dispatcher.removeEventListener("elementaAttackButtonsLayoutChange", OnLayoutChange);
        }
    }

    void OnLayoutChange(CustomEvent customEvent)
    {
        MoveButtonsToValidContainer();
    }

    void MoveButtonsToValidContainer()
    {
        // A layout value outside the three cases leaves both containers null, so nothing is moved.
        Transform container = null;
        Transform countersContainer = null;
        switch (GameGlobalVariables.CONTROL_LAYOUT_TYPE)
        {
            case GameGlobalVariables.PlayerControlLayout.LEFT:
                container = leftContainer;
                countersContainer = countersBottomRightContainer;
                break;

            case GameGlobalVariables.PlayerControlLayout.CENTER:
                container = centerContainer;
                countersContainer = countersBottomLeftContainer;
                break;

            case GameGlobalVariables.PlayerControlLayout.RIGHT:
                container = rightContainer;
                countersContainer = countersBottomLeftContainer;
                break;
        }

        if (container)
        {
            // Each button goes under the container's child named after its element. A missing
            // child is passed on as null.
            earthButton.SetParentWithoutLoosingLocalTransforms(container.FindChild("Earth"));
            fireButton.SetParentWithoutLoosingLocalTransforms(container.FindChild("Fire"));
            windButton.SetParentWithoutLoosingLocalTransforms(container.FindChild("Wind"));
            waterButton.SetParentWithoutLoosingLocalTransforms(container.FindChild("Water"));
        }

        if (countersContainer)
        {
            // Both counters share the one child named "Crystals and replicators".
            Transform countersContainerMedium = countersContainer.FindChild("Crystals and replicators");
            crystalsCounter.SetParentWithoutLoosingLocalTransforms(countersContainerMedium);
            replicatorsCounter.SetParentWithoutLoosingLocalTransforms(countersContainerMedium);
        }
    }
}
