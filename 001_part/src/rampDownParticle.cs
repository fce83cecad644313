/*
 * Keeps a legacy particle emitter off until a delay runs out, then lets it emit and later ramps
 * its emission rates down to zero.
 */
using System;
using UnityEngine;

[Serializable]
public partial class rampDownParticle :
    MonoBehaviour
{
    public rampDownParticle()
    {
        rampDownTime = 1;
    }

    public virtual void Start()
    {
        // The starting rates are saved so the ramp scales from them instead of compounding on
        // already reduced values.
        origMinEmission = this.particleEmitter.minEmission;
        origMaxEmission = this.particleEmitter.maxEmission;
        this.particleEmitter.emit = false;
    }

    public virtual void Update()
    {
        // With delayTime 2 and delayPlusTime 1, emitting starts after two seconds and the ramp
        // begins after three, when delayTime reaches -1.
        if (!((delayTime + delayPlusTime) <= 0))
            delayTime -= Time.deltaTime;
        if ((delayTime <= 0) && !this.particleEmitter.emit)
            this.particleEmitter.emit = true;
        if (!((delayTime + delayPlusTime) > 0))
        {
            this.particleEmitter.minEmission = (origMinEmission * rampDownTime);
            this.particleEmitter.maxEmission = (origMaxEmission * rampDownTime);
            rampDownTime -= Time.deltaTime;
            if (rampDownTime < 0)
                rampDownTime = 0;
        }
    }
}
