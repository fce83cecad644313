/*
 * Base for scripted tutorials. It spawns on-screen indicator prefabs, parents them under named GUI
 * anchors and places them over world objects by projecting positions to screen offsets between 0
 * and 1. The constructor subscribes to the message box's show and hide events and keeps
 * _messageBoxIsVisible current, so the continue indicator is hidden while a message is on screen
 * and shown again when it closes. It also caches the level grid and trigger controller singletons
 * and loads the indicator prefabs once, so subclasses can call the show helpers right away and
 * override initTutorial and clean with their own step sequence.
 */
using UnityEngine;



public class ITutorial : EventDispatcher
{
    public static bool isTutorial = false;

    protected  Vector2 _hookFire;
    protected Vector2 _hookEarth;
    protected Vector2 _hookWater;
    protected Vector2 _hookWind;
    /// <summary>
    /// Weapon indicator prefabs are loaded by appending the WeaponModes name to this path, so each
    /// mode shown needs a matching prefab at that Resources location.
    /// </summary>
    private const string _pathToWeaponInd = "Tutorial/Prefabs/tut_elem_indicator_";

    private GameObject _prefabIndContinue;
    private GameObject _prefabIndGameObject;
    private GameObject _prefabTutIndGameObject;
    private GameObject _prefabIndShortClick;
    /// <summary>
    /// The single live continue indicator: showContinueIndicator creates it when none exists, and
    /// the message box handlers toggle its active state.
    /// </summary>
    private GameObject _continueIndicator;
    
    protected TriggerController _triggerController;
    protected LevelGridControl _levelGridController;
    /// <summary>
    /// True between on_new_message and on_hide_message; read when a continue indicator is created
    /// so that it starts hidden if a message is open.
    /// </summary>
    private bool _messageBoxIsVisible;

    
    /// <summary>
    /// Prefabs are loaded here through Resources.Load, so their paths must exist under a Resources
    /// folder before any subclass is constructed.
    /// </summary>
    public ITutorial()
    {
        addMessageBoxListeners();

        _levelGridController = LevelGridControl.getInstance();
        
        _triggerController = TriggerController.getInstance();
        
        _prefabIndContinue = (GameObject)Resources.Load("Tutorial/Prefabs/tut_continue_indicator");
        _prefabIndGameObject = (GameObject)Resources.Load("Tutorial/Prefabs/tut_obj_indicator");
        _prefabTutIndGameObject = (GameObject)Resources.Load("Tutorial/Prefabs/tut_indicator");
        _prefabIndShortClick = (GameObject)Resources.Load("Tutorial/Prefabs/tut_click_indicator");
    }

    protected virtual void initTutorial() { }

    protected virtual void clean() { }
    
    /// <summary>
    /// Instantiates the prefab for the given mode under the right panel's pivot. The prefab's own
    /// position is saved before reparenting and reapplied as the local position, because assigning
    /// transform.parent keeps the world position; the prefab's stored position thus acts as an
    /// offset from the pivot.
    /// </summary>
    protected GameObject showWeaponIndicator(WeaponModes pWeaponMode)
    {
        GameObject pivotTutObject = Main.FindGameObject("Camera/Anchor/Panel/GUI_rightPanel/AnimationPivot").gameObject;

        GameObject obj = (GameObject)GameObjectFactory.InstantiateWithDebug(Resources.Load(_pathToWeaponInd + pWeaponMode.ToString()));
        Vector3 pos = obj.transform.position;
        obj.transform.parent = pivotTutObject.transform;
        obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        obj.transform.localPosition = pos;

        obj.transform.localRotation = Quaternion.identity;

        return obj;

    }

    /// <summary>
    /// Passing true creates the indicator only if none exists, so repeated calls keep a single
    /// instance; passing false destroys it.
    /// </summary>
    protected void showContinueIndicator(bool pShowHide)
    {
        if (pShowHide)
        {
            if (_continueIndicator != null) return;

            if (_continueIndicator == null)
            {
                _continueIndicator = (GameObject)GameObjectFactory.InstantiateWithDebug(_prefabIndContinue);
            }
            // Starts hidden while a message box is showing; onMessageComplete activates it later.
            _continueIndicator.SetActive(!_messageBoxIsVisible);
            
            Vector3 pos = _continueIndicator.transform.position;
            _continueIndicator.transform.parent = Main.FindGameObject("Camera/Anchor/Panel/GUI_rightPanel/AnimationPivot").transform;
            _continueIndicator.transform.localPosition = pos;
            _continueIndicator.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            _continueIndicator.transform.localRotation = Quaternion.identity;

        }
        else
        {
            if (_continueIndicator == null) return;
            GameObject.Destroy(_continueIndicator);
        }

    }


    private void addMessageBoxListeners()
    {
        MessageBox.GetInstance().addEventListener("on_new_message", onNewMessage);
        MessageBox.GetInstance().addEventListener("on_hide_message", onMessageComplete);
    }

    private void removeMessageBoxListeners()
    {
        MessageBox.GetInstance().removeEventListener("on_new_message", onNewMessage);
        MessageBox.GetInstance().removeEventListener("on_hide_message", onMessageComplete);
    }

    private void onNewMessage(CustomEvent e)
    {
        _messageBoxIsVisible = true;

        if (_continueIndicator != null)
        {
            _continueIndicator.SetActive(false);
        }
    }

    private void onMessageComplete(CustomEvent e)
    {
        _messageBoxIsVisible = false;
        if (_continueIndicator != null)
        {
            _continueIndicator.SetActive(true);
        }  
    }

    /// <summary>
    /// Projects the point pOffset units above the target to screen pixels and divides by the screen
    /// size to get the 0–1 relative offset UIAnchor uses. pXOffset2D is added after that division,
    /// so it is a fraction of screen width. Example: a point projected to x = 480 on a
    /// 960-pixel-wide screen with pXOffset2D -0.011 gives 0.489. Subclass update timers call this
    /// repeatedly so the indicator follows its target.
    /// </summary>
    public void updateIndPositionAboveGameObject(GameObject pIndicator, GameObject pTarget, float pOffset = 3.0f, float pXOffset2D = 0.0f)
    {
        Vector3 pos = CameraSelection.getMainCamera().WorldToScreenPoint(pTarget.transform.position + Vector3.up * pOffset);
        UIAnchor anchor = pIndicator.GetComponent<UIAnchor>();
        anchor.relativeOffset = new Vector2((pos.x / Screen.width) + pXOffset2D, pos.y / Screen.height);
    }

    /// <summary>
    /// Creates an object indicator under the HealthBars anchor at 0.7 scale and places it once over
    /// the target; it follows the target only if updateIndPositionAboveGameObject is called
    /// afterwards.
    /// </summary>
    protected GameObject showIndicatorAboveGameObject(bool pShow, GameObject pGameObject, float pOffset = 3.0f)
    {
        GameObject anchorObject = Main.FindGameObject("Camera/Anchor/HealthBars");
        Vector3 pos = CameraSelection.getMainCamera().WorldToScreenPoint(pGameObject.transform.position + Vector3.up * pOffset);
        GameObject obj = (GameObject)GameObjectFactory.InstantiateWithDebug(_prefabIndGameObject);
        obj.transform.parent = anchorObject.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        obj.transform.localRotation = Quaternion.identity;
        UIAnchor anchor = obj.GetComponent<UIAnchor>();
        anchor.relativeOffset = new Vector2(pos.x / Screen.width, pos.y / Screen.height);
        return obj;
    }

    /// <summary>
    /// pPos is used directly as the relative offset, so it must already be given as fractions of
    /// the screen between 0 and 1.
    /// </summary>
    protected GameObject showIndicator(bool pShow, Vector2 pPos)
    {
        GameObject anchorObject = Main.FindGameObject("Camera/Anchor/HealthBars");

        GameObject obj = (GameObject)GameObjectFactory.InstantiateWithDebug(_prefabTutIndGameObject);
        obj.transform.parent = anchorObject.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        obj.transform.localRotation = Quaternion.identity;
        UIAnchor anchor = obj.GetComponent<UIAnchor>();
        anchor.relativeOffset = new Vector2(pPos.x, pPos.y);
        return obj;

    }

    /// <summary>
    /// Same placement as showIndicatorAboveGameObject, but with the click prefab and a fixed height
    /// of 3 units.
    /// </summary>
    protected GameObject showShortClickIndicator(bool pShow, GameObject pGameObject)
    {
        GameObject anchorObject = Main.FindGameObject("Camera/Anchor/HealthBars");
        Vector3 pos = CameraSelection.getMainCamera().WorldToScreenPoint(pGameObject.transform.position + Vector3.up * 3.0f);

        GameObject obj = (GameObject)GameObjectFactory.InstantiateWithDebug(_prefabIndShortClick);
        obj.transform.parent = anchorObject.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        obj.transform.localRotation = Quaternion.identity;
        
        UIAnchor anchor = obj.GetComponent<UIAnchor>();
        
        anchor.relativeOffset = new Vector2(pos.x / Screen.width, pos.y / Screen.height);

        return obj;

    }

    public enum ArrorRotation
    {
        DEGREE_0 = 0,
        DEGREE_90 = 1,
        DEGREE_180 = 2,
        DEGREE_270 = 3
    }
}
