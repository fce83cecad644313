/*
 * initSelfDeactivation stops this component's coroutines, then passes actionOnEndCoroutine, which
 * deactivates the object, to FMP_StartCoroutine with deactivationDelay.
 */
using UnityEngine;

public class SelfDeactivator : FMonoPausable
{

    public float deactivationDelay;



    public void initSelfDeactivation()
    {
        StopAllCoroutines();
        FMP_StartCoroutine(actionOnEndCoroutine, deactivationDelay);
    }
    void actionOnEndCoroutine()
    {
        gameObject.SetActive(false);
    }
}
