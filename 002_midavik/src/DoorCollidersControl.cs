/*
 * A component whose only method, Start, is empty, so it adds no behaviour.
 */
using UnityEngine;

public class DoorCollidersControl : MonoBehaviour
{
    void Start()
    {
    }
}
