/*
 * Component holding one inspector-editable integer, MyValue, defaulting to 2.
 */
using UnityEngine;

public class MapLoader : MonoBehaviour
{
    public int MyValue = 2;
}
