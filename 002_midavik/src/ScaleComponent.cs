/*
 * Spins an object and shrinks it from its starting scale toward a tenth of that scale over
 * destroyAfter seconds, then removes it. Start runs initCheck only when _prefabEnum is NONE; in
 * every other case initCheck has to be called from elsewhere.
 */
using UnityEngine;

public class ScaleComponent : FMonoBehaviour {
    public float speed = 1;
    public float scaleFactor = 0.98f;
    public float destroyAfter = 0.8f;
    public bool rotate = true;
    Vector3 _initLocalScale;
    float _destroyTime;

    void Start() {
        if (_prefabEnum != PrefabEnum.NONE) {
            return;
        }

        initCheck();
    }
    
    public bool c_reset = false;
    public void initCheck(){
        // Each call shrinks the scale by a further 0.8, so calling it twice compounds.
        transform.localScale *= 0.8f;
        _toScale = transform.localScale * 0.1f;
        _initLocalScale = transform.localScale;
        _destroyTime = destroyAfter;
        if (!rotate) {
            return;
        }
    }
    
    public Vector3 initLocalScale {
        get {
            return _initLocalScale;
        }
        set {
            _initLocalScale = value;
        }
    }

    public float destroyTime {
        get {
            return _destroyTime;
        }
        set {
            _destroyTime = value;
        }
    }

    Vector3 _toScale;
    void Update() {
        if (c_reset) {
            transform.localScale = _initLocalScale;
            c_reset = false;
            _destroyTime = destroyAfter;
        }
        // The default speed of 1 gives 50 degrees per second.
        transform.Rotate(transform.forward, speed * Time.deltaTime * 50);
        // Lerp clamps its factor to 0..1. Halfway through, the scale is 0.1 + 0.5×0.9 = 0.55 of
        // the initial scale.
        transform.localScale = Vector3.Lerp(_toScale, _initLocalScale, _destroyTime / destroyAfter);
        _destroyTime -= Time.deltaTime;
        if (_destroyTime <= 0) {
            removeSelf();
        }
    }
}
