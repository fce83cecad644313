/*
 * Shows a click-to-play overlay found at Camera/ClickToPlayObject, which fades its material and
 * label on a mouse release and then deactivates itself. Awake caches the material and label and
 * hides the overlay. turnOnClickToPlayScreen(true) activates and enables it again, and Update then
 * watches for the release that starts the fade coroutine.
 */
using UnityEngine;
using System.Collections;

public class ClickToPlayScreenControl : MonoBehaviour {
    
   private static ClickToPlayScreenControl _instance;
   
   private Material _material;
   private UILabel _uiLabel;
   
   private bool _isCalledOnlyOnce;
   
   public static ClickToPlayScreenControl getInstance() {
       if (_instance == null) {
           _instance = Main.FindGameObject("Camera/ClickToPlayObject").GetComponent<ClickToPlayScreenControl>();
       }
       return _instance;
   }
   
       
   private void Awake() {
       getInstance();
       _material = gameObject.renderer.material;
       _uiLabel = gameObject.transform.Find("Label").gameObject.GetComponent<UILabel>();
       turnOnClickToPlayScreen(false);
   }
   
   
   
   public static void turnOnClickToPlayScreen(bool pTurnOn) {
       getInstance().gameObject.SetActive(pTurnOn);
       getInstance().enabled = pTurnOn;
   }
   
   private IEnumerator startFadingOut() {       
       Color lColor = _material.color;
       // Each step waits, then subtracts deltaTime×1.5. At 60 fps that is about 0.025 alpha per
       // step, so full alpha reaches the 0.05 cut-off after roughly 38 steps.
       while(lColor.a > .05f) {              
           yield return new WaitForSeconds(Time.deltaTime * 1.5f);
           
           lColor.a -= Time.deltaTime * 1.5f;

           _material.color = lColor;
           
           _uiLabel.alpha = lColor.a;
       }    
       startTheGame();
   }
   
   
   private void startTheGame() {
       gameObject.SetActive(false);
       gameObject.collider.enabled = false;
   }
   
   
   private void Update() {
       
       if (Input.GetMouseButtonUp(0)) {
           initFadingOut();
       }
       
       return;
   }
   
   
   private void initFadingOut() {
       // The flag is never cleared, so the fade runs at most once per component instance.
       if (_isCalledOnlyOnce) {
           return;
       }
       _isCalledOnlyOnce = true;

       getInstance().StartCoroutine("startFadingOut");
   }
}
