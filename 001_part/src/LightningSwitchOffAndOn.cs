/*
 * Declares an empty serializable MonoBehaviour component that has no fields or behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class LightningSwitchOffAndOn :
    MonoBehaviour
{
}
