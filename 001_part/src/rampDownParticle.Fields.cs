using System;
using UnityEngine;

public partial class rampDownParticle
{
    // Seconds the emission rates take to fall to zero.
    public float rampDownTime;

    // Seconds before emission comes on; the ramp starts once delayPlusTime more has passed.
    public float delayTime;
    public float delayPlusTime;

    // The emitter's rates at Start, which the ramp scales.
    private float origMinEmission;
    private float origMaxEmission;
}
