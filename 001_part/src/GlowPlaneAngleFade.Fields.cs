using System;
using UnityEngine;

public partial class GlowPlaneAngleFade
{
    public Color glowColor;
    public float dot;

    // The camera the plane turns to face; the main camera when left empty.
    public Transform cameraTransform;
}
