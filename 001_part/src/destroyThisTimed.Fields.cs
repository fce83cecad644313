using System;
using UnityEngine;

public partial class destroyThisTimed
{
    // Seconds from Start until the object is destroyed.
    public float destroyTime;
}
