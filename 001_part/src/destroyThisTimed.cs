/*
 * Schedules its game object for destruction destroyTime seconds after Start, with a default of
 * five seconds.
 */
using System;
using UnityEngine;

[Serializable]
public partial class destroyThisTimed :
    MonoBehaviour
{
    public destroyThisTimed()
    {
        destroyTime = 5;
    }

    public virtual void Start()
    {
        Destroy(this.gameObject, destroyTime);
    }

    public virtual void Update()
    {
    }
}
