/*
 * Per-enemy tuning values for ranges, timings and energy drop, plus two callback slots;
 * chaseDuration seeds the chase timer when a robot spots the player or an alarm starts.
 */
using UnityEngine;
public class EnemyInternalSettings {

    public float startShootingDistance = 4.0f;
    public float meleeAttackDistance   = Mathf.Sqrt(2.0f) + 0.2f;
    public float energyDrop            = 332.0f;
    public float chaseDuration         = 2.0f;
    public float delayBeforeMayShoot;
    public float reactionDelay;

        
    public System.Action    incrementStatisticOnDestroy;
    public System.Action    increaseDetectedPlayerCounter;

}
