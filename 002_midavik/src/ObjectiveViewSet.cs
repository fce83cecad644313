using UnityEngine;

/// <summary>
/// The views of one objective row variant: its complete and incomplete markers and its count label.
/// </summary>
public struct ObjectiveViewSet
{
    public GameObject complete;
    public GameObject incomplete;
    public UILabel value;
}
