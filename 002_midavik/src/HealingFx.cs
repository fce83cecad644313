/*
 * Grows this object's scale toward the radius of the LightningBoltCircle on the root object,
 * showing its renderer only while the root's renderer is enabled. Awake reads the radius, and a
 * coroutine reads it again after 1 s and 1.5 s. Once the scale is within 0.001 of the target, the
 * animation plays once and Update does nothing further.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class HealingFx : MonoBehaviour
{
    private GameObject _parentObject;
    private LightningBoltCircle _bolt;

    private bool isActive = true;

    private Vector3 _baseTargetScale;

    private void Awake()
    {
        _parentObject = transform.root.gameObject;
        _bolt = _parentObject.GetComponent<LightningBoltCircle>();
        _baseTargetScale = Vector3.one * _bolt.radius;
        StartCoroutine(getTargetScaleDelay());
    }

    private void Update()
    {
        if (!isActive)
            return;
        if (_parentObject.renderer.enabled)
        {
            renderer.enabled = true;
            // The factor 4·smoothDeltaTime closes about 4·dt of the remaining gap per frame, e.g.
            // roughly 6.7% at 60 fps. The approach therefore slows as it nears the target until
            // the 0.001 threshold ends it.
            transform.localScale = Vector3.Lerp(transform.localScale, _baseTargetScale, 4 * Time.smoothDeltaTime);
            if (Vector3.Distance(transform.localScale, _baseTargetScale) < 0.001f)
            {
                _baseTargetScale = Vector3.zero;

                animation.Play();
                isActive = false;
            }
        }
        else
        {
            renderer.enabled = false;
        }
    }

    private IEnumerator getTargetScaleDelay()
    {
        yield return new WaitForSeconds(1f);
        _baseTargetScale = Vector3.one * _bolt.radius;
        yield return new WaitForSeconds(0.5f);
        _baseTargetScale = Vector3.one * _bolt.radius;
    }
}
