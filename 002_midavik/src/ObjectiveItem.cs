/*
 * Holds the widgets for one objective row and switches between a normal view set and an objective
 * view set. Each set has complete and incomplete markers and a count label. CacheElements must run
 * before UpdateLabel, because it fills both sets by searching the container's hierarchy by name.
 * Widgets that are not found stay null and are skipped when updating.
 */
using UnityEngine;
using Garravel;

[System.Serializable]
public class ObjectiveItem
{
    public Transform container;

    ObjectiveViewSet stateSetNormal;
    ObjectiveViewSet stateSetObjective;

    public void CacheElements()
    {
        Transform normalComplete = TransformExtension.FindInHierarchyByName(container, "normal complete");
        stateSetNormal.complete = normalComplete ? normalComplete.gameObject : null;
        Transform normalIncomplete = TransformExtension.FindInHierarchyByName(container, "normal incomplete");
        stateSetNormal.incomplete = normalIncomplete ? normalIncomplete.gameObject : null;
        Transform normalCount = TransformExtension.FindInHierarchyByName(container, "normal count");
        stateSetNormal.value = normalCount ? normalCount.gameObject.GetComponent<UILabel>() : null;

        Transform objectiveComplete = TransformExtension.FindInHierarchyByName(container, "objective complete");
        stateSetObjective.complete = objectiveComplete ? objectiveComplete.gameObject : null;
        Transform objectiveIncomplete = TransformExtension.FindInHierarchyByName(container, "objective incomplete");
        stateSetObjective.incomplete = objectiveIncomplete ? objectiveIncomplete.gameObject : null;
        Transform objectiveCount = TransformExtension.FindInHierarchyByName(container, "objective count");
        stateSetObjective.value = objectiveCount ? objectiveCount.gameObject.GetComponent<UILabel>() : null;
    }

    public void UpdateLabel(int completed, int required, bool isObjective)
    {
        // For example, 3 and 5 gives "3/5" and shows incomplete, while 5 and 5 gives "5/5" and
        // shows complete.
        UpdateLabelInternal(completed + "/" + required, completed >= required, isObjective);
    }

    public void UpdateLabel(int completed)
    {
        // A plain count is always drawn in the normal set as incomplete.
        UpdateLabelInternal(completed.ToString(), false, false);
    }

    void UpdateLabelInternal(string text, bool completed, bool isObjective)
    {
        // Only the chosen set is shown: each marker is active only for its own set and completion
        // state, and the other set is hidden entirely. Both labels still receive the text.
        bool isNormal = !isObjective;

        if (stateSetObjective.incomplete)
        {
            stateSetObjective.incomplete.SetActive(isObjective && !completed);
        }
        if (stateSetObjective.complete)
        {
            stateSetObjective.complete.SetActive(isObjective && completed);
        }
        if (stateSetObjective.value)
        {
            stateSetObjective.value.gameObject.SetActive(isObjective);
            stateSetObjective.value.text = text;
        }

        if (stateSetNormal.incomplete)
        {
            stateSetNormal.incomplete.SetActive(isNormal && !completed);
        }
        if (stateSetNormal.complete)
        {
            stateSetNormal.complete.SetActive(isNormal && completed);
        }
        if (stateSetNormal.value)
        {
            stateSetNormal.value.gameObject.SetActive(isNormal);
            stateSetNormal.value.text = text;
        }
    }
}
