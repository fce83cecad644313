using System;
using UnityEngine;

public partial class SM_destroyThisTimed
{
    // Seconds from Start until the object is destroyed.
    public float destroyTime;
}
