/*
 * Flies an effect in a straight line from origin to destination while spinning it about its flight
 * axis, optionally shrinking or growing it, then fades its particle tint until it removes itself.
 * Start calls initCustomStart, so origin and destination must be set before the first frame, and
 * initCustomStart can be called again to replay the flight. Objects in groupObjects form a linked
 * set: once any one is gone or flagged destroyed, the others destroy their parent and themselves.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyThereAndDestroy : FMonoBehaviour {

    [HideInInspector]
    public Vector3 destination;
    [HideInInspector]
    public Vector3 origin;
    public float startAngle;
    public float time = 1.0f;

    public float angularSpeed = 0.2f;
    private float fadeOutRatio = 0.97f;
    public bool changingScaleEnabled = true;

    public bool destroyOnProgressOfOne;
    private float _progress;
    private Material _material;
    private bool _tintStored;
    private Color _startTint;

    private float _maxScale;
    private float _scaleProgress = 0.6f;
    private bool _scaleChangerEnabled;

	public bool destroyIfSomeObjectFromGroupHaveBeenDestroyed;
	public List<FlyThereAndDestroy> groupObjects;

    private bool _destroyed;

    public Transform parent;

	private void Awake(){
			groupObjects = new List<FlyThereAndDestroy> ();
	}
    // Use this for initialization
    private void Start()
    {
        initCustomStart();
    }
    
    public void initCustomStart()
    {
        transform.position = origin;
        transform.LookAt(destination);
        _material = transform.Find("pSystem").gameObject.renderer.material;
        _progress = 0f;
        // The first call caches the material's original tint; later calls restore it, because
        // Update lowers its alpha during each flight.
        if (!_tintStored)
        {
            _startTint = _material.GetColor("_TintColor");
            _tintStored = true;
        }
        else
        {
            _material.SetColor("_TintColor", _startTint);
        }
        // Rotating after LookAt turns the effect about its own flight direction, so startAngle is
        // a roll around the path.
        transform.Rotate(transform.forward, startAngle);

        GameObject _obj = transform.Find("pSystem").gameObject;
        if (_obj.particleSystem != null)
        {
            _obj.particleSystem.enableEmission = true;
        }
    }
	
	private void OnDestroy(){
		// Flagging here lets group members see this object as gone in their own Update checks.
		_destroyed = true;
	}
    public void setScaleChanger(float pCurrent, float pMaxScale, float pProgressSpeed)
    {
        transform.localScale *= pCurrent;
        _maxScale = pMaxScale;
        
        _scaleChangerEnabled = true;
    }

    // Update is called once per frame
    private void Update()
    {
        // With time = 1 this adds 2.125 per second, so the Lerp below reaches destination in about
        // 0.47 s; Vector3.Lerp clamps at 1, so the effect then stays there.
        _progress += 0.025f / time * 85 * Time.deltaTime;

		if (destroyIfSomeObjectFromGroupHaveBeenDestroyed) {
			for (int i = 0; i < groupObjects.Count; i++){
				// A destroyed Unity object compares equal to null, so this catches members removed
				// with Destroy as well as ones flagged through removeSelf or setIsDestroyed.
				if(groupObjects[i] == null || groupObjects[i]._destroyed){
					if(parent != null)			{
						Destroy (parent.gameObject);
					}
					removeSelf();
					return;
				}
			}
		}

        transform.position = Vector3.Lerp(origin, destination, _progress);
        transform.Rotate(transform.forward, angularSpeed * Time.deltaTime * 100);

        if(parent != null){
            parent.position = transform.position;
        }

        
        if (changingScaleEnabled)
        {
            // Applied once per frame, so after 60 frames the scale is about 0.16 of its start.
            transform.localScale *= fadeOutRatio;
        }

        if (_scaleChangerEnabled)
        {
            if (transform.localScale.x < _maxScale)
            {
                // Grows every axis by 0.6 * 85 = 51 units per second until the x scale reaches
                // _maxScale set by setScaleChanger.
                transform.localScale += new Vector3(1.0f, 1.0f, 1.0f) * _scaleProgress * 85 * Time.deltaTime;
            }
        }

        if (_progress > 0.6f)
        {
            Color _matColor = _material.GetColor("_TintColor");
            _matColor.a *= fadeOutRatio;
            _material.SetColor("_TintColor", _matColor);

            // Alpha is multiplied by 0.97 each frame once progress passes 0.6; starting from 1 it
            // falls under 0.2 after 53 frames.
            if (_matColor.a < 0.2f)
            {
                removeSelf();
            }
        }
    }

    public void setIsDestroyed(bool pIsDestroyed)
    {
        _destroyed = pIsDestroyed;
    }

    public override void removeSelf()
    {
        // Set before the base call so group members treat this object as gone.
        _destroyed = true;
        base.removeSelf();
    }
}
