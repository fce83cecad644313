/*
 * Removes the shield object after a short delay: initOnShieldOffAction starts a coroutine that
 * waits 0.2 seconds and then destroys this GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ShieldControl : MonoBehaviour
{
    public ShieldControl()
        : base()
    {
    }

    void Start()
    {
    }

    public void initOnShieldOffAction()
    {
        StartCoroutine(waitBeforeDestoy(0.2f));
    }

    private IEnumerator waitBeforeDestoy(float pDelay)
    {
        yield return new WaitForSeconds(pDelay);
        Destroy(gameObject);
    }

    public void startBlinking(float pDelay)
    {
    }

    private void stopBlinking()
    {
    }
}
