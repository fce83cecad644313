/*
 * Two child parts, A and B, drift apart sideways while their tint alpha fades from full to zero
 * over three seconds. The effect then unsubscribes and removes itself. reinit starts the
 * countdown, and initExternalCleanListener lets the robot end it early through the rem_snare_eff
 * event. A killed robot makes the fade run seven times faster.
 */
using UnityEngine;

public class RobotSnareEffect : FMonoBehaviour {
    private const float _EFFECT_TIME = 3;
    private Material[] _materials;
    private float _scaleCounter;
    private float _maxTime;
    private float _currentTime;
    
    private Vector3 _defaultLocalAPosition;
    private Vector3 _defaultLocalBPosition;

    private void Awake() {
        _maxTime = _EFFECT_TIME;
        _materials = new Material[2];
        _materials[0] = transform.Find("A").gameObject.renderer.material;
        _materials[1] = transform.Find("B").gameObject.renderer.material;
        
        _defaultLocalAPosition = transform.Find("A").localPosition;
        _defaultLocalBPosition = transform.Find("B").localPosition;
    }
    
    
    /// <summary>
    /// reinit must run before the first Update: _currentTime starts at 0, which gives alpha 0 and
    /// an immediate clean.
    /// </summary>
    public void reinit() {
        _currentTime = _EFFECT_TIME;
    }

    RobotControl _robotControl;
    public void initExternalCleanListener(RobotControl pRobotControl){
        _robotControl = pRobotControl;
        if (_robotControl != null) {
            _robotControl.addEventListener("rem_snare_eff", onExternalClean);
        }
    }
    
    
    void onExternalClean(CustomEvent e){
        clean();
    }
    
    
    public void clean() {
        if (_robotControl != null) {
            _robotControl.removeEventListener("rem_snare_eff", onExternalClean);
        }
        removeSelf();
    }
    
    
    void OnEnable() {
        transform.Find("A").localPosition = _defaultLocalAPosition;
        transform.Find("B").localPosition = _defaultLocalBPosition;
    }

    private void Update() {
        if(_robotControl != null && _robotControl.killed){//Fade out quick when got killed
            _currentTime -= Time.deltaTime * 6;
        }
        // Alpha uses the time before this frame's decrement, so 1.5 s into the 3 s gives 0.5.
        float lAlpha = _currentTime / _maxTime;
        _currentTime -= Time.deltaTime;
        
        // Cross(forward, up) is horizontal and perpendicular to the facing direction. A and B move
        // in opposite directions by 0.0005 of that vector each frame.
        transform.Find("A").position += Vector3.Cross(transform.forward, Vector3.up) * 0.0005f;
        transform.Find("B").position -= Vector3.Cross(transform.forward, Vector3.up) * 0.0005f;
        
        
        setTransparency(lAlpha);

        if (lAlpha <= 0) {
            clean();
        }
    }
    

    private void setTransparency(float pAlpha) {
        if (pAlpha < 0) {
            pAlpha = 0f;
        }
        // B takes A's tint colour, not its own.
        Color lShaderColors = _materials[0].GetColor("_TintColor");
        lShaderColors.a = pAlpha;
        _materials[0].SetColor("_TintColor", lShaderColors);
        _materials[1].SetColor("_TintColor", lShaderColors);
    }
}
