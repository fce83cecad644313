/*
 * Sets the fill of element cooldown sprites held in elementsCooldowns, indexed by element ID. A
 * shared instance is found by scene search, but only once a main camera exists.
 */
using System;
using UnityEngine;

public class CooldownIconAnimator : MonoBehaviour {
    
    #region Private attributes

    private static CooldownIconAnimator _meInstance;
    void OnDestroy() {
		elementsCooldowns = null;
	}
    #endregion
    #region Public attributes
    public UISprite[] elementsCooldowns;
    #endregion

    #region getInstance
    
    public static CooldownIconAnimator getInstance()
    {
        if (_meInstance == null && Camera.main)
        {
            _meInstance = UnityEngine.Object.FindObjectOfType<CooldownIconAnimator>();
        }
        return _meInstance;
    }

    #endregion

    #region Outer functions

    public void setCooldown(int elementID, float percentage) {
        // Fill is the share still remaining: percentage 0.25 gives 0.75, and values outside 0..1
        // are clamped.
        elementsCooldowns[elementID].fillAmount = Mathf.Clamp01(1 - percentage);
    }

	public void showWebCooldownOnPause(bool pShow){
        // Toggles only the sprite in slot 0.
        elementsCooldowns[0].enabled = pShow;
	}
    public void turnOnOffCooldown(int elementID, bool isOn) {
        elementsCooldowns[elementID].fillAmount = isOn ? 1 : 0;
    }

    #endregion

}
