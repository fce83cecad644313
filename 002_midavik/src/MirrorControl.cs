/*
 * Lets the player fire through a chain of mirrors. While the pointer is held on a mirror, Update
 * checks each frame with pathExist that a ray from the player, reflected across this and any
 * further mirrors, ends on a shootable Enemy or MoveableObjectOnFire within fireRange, and then
 * calls reflectFire. reflectFire aims this mirror's lightning bolt at the object its own reflected
 * ray hits, and switchFire tells that object so through the switchIAmHitByReflectedFire message.
 * switchIAmHitByReflectedFire is the receiving side, re-running reflectFire from the sender.
 * Hovering shows a MirrorReflectionLine preview, and rotateMirror turns the surface child in
 * quarter steps.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MirrorControl : GameElement {

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- struct -----------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    
    public struct HitByMirrorFireMessageStruct {
        /// <summary>
        /// Payload of switchIAmHitByReflectedFire: switchFire sends isHit true with its own
        /// transform to start a hit, and isHit false with a null transform to end it.
        /// </summary>
        public bool isHit;
        public Transform shootingObjectTransform;
    }

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- public variables -----------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    
    public GameObject mirrorPartToBeRotated;

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- public variables for only internal mechanism ---------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------

    [HideInInspector]
    public int myRotationID = 2;

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- private variables ----------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------

    private MirrorControl _nextMirrorControl;
    private MirrorControl _prevMirrorControl;
    /// <summary>
    /// Root object last hit by this mirror's reflected ray in reflectFire. Its HP bar is shown
    /// while set, and it is hidden and cleared on pointer up or zoom. OnMouseDown ignores presses
    /// while it is set.
    /// </summary>
    private GameObject _destinationGameObject;

    private LightningBolt _myLightningBolt;
    private Light _lightningBoltLight;
    private ParticleRenderer _fireBeamParticleRenderer;

    /// <summary>
    /// Shared by all mirrors and by MirrorReflectionLine; every mirror's Start writes 110 here, and
    /// both path checks compare summed segment lengths against it.
    /// </summary>
    public static float fireRange;

    private Transform _playerTransform;

    /// <summary>
    /// Last object told it is hit, kept so it can be told to stop when the beam switches off or
    /// moves to another target.
    /// </summary>
    private GameObject _remeberedLastGameObject;

    /// <summary>
    /// Reason for the last failed path check, shown by OnMouseDown when a press finds no path.
    /// </summary>
    private int _currentError = ErrorCommunicats.NO_OBJECT_ON_REFLECTION_PATH;

    private ErrorInfo3DTextControl _errorInfo3DTextControl;

    private GameObject _mirrorReflectionPattern;
    private MirrorReflectionLine _mirrorReflection;

    /// <summary>
    /// Running sum of segment lengths filled by pathExist across its recursion; only reflectFire
    /// sets it back to 0, just before its own path check.
    /// </summary>
    private float distance;
    private bool _waitForMouseUp;

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- BaseMethodes ---------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    
    void Awake() {
        // Base setup and hover callback registration both happen in Awake, before any Start.
        initBase(false, false, false);
        initBaseActions();
    }
    
    void Start() {
        _waitForMouseUp = false;
        fireRange = 110.0f;
        // Prefab cloned by showReflectLine for the hover preview.
        _mirrorReflectionPattern = Resources.Load("MirrorPrefabs/MirrorReflection") as GameObject;
        // Mirrors without a FireBeamSpawnPoint child get one from the resource prefab, so the Find
        // below always has a child to read the bolt, light and particle renderer from.
        if (transform.Find("FireBeamSpawnPoint") == null) {
            GameObject fireBeamSpawnPointTemp = Resources.Load("FireBeamSpawnPoints/fireBeamSpawnPoint") as GameObject;
            GameObject fireBeamSpawnPoint = GameObjectFactory.InstantiateWithDebug(fireBeamSpawnPointTemp, transform.position, fireBeamSpawnPointTemp.transform.rotation) as GameObject;
            fireBeamSpawnPoint.name = "FireBeamSpawnPoint";
            fireBeamSpawnPoint.transform.parent = transform;
        }
        GameObject fireBeamSpawnPointObject = transform.Find("FireBeamSpawnPoint").gameObject;
        
        // Overwrites any inspector value with the child named surface, whose forward axis is the
        // reflecting normal in every reflection calculation.
        mirrorPartToBeRotated   = transform.Find("surface").gameObject;
        _myLightningBolt        = fireBeamSpawnPointObject.GetComponent<LightningBolt>();
        _lightningBoltLight     = fireBeamSpawnPointObject.GetComponent<Light>();
        _fireBeamParticleRenderer = fireBeamSpawnPointObject.GetComponent<ParticleRenderer>();
        
        _errorInfo3DTextControl = ErrorInfo3DTextControl.getInstance();
        // Player transform cached as the starting point of the path checks.
        _playerTransform = Main.GetPlayer().transform;
    }

    void Update() {
        // Game over ends a held beam once and drops the press.
        if (GameGlobalVariables.GAME_OVER && _ifMouseDownOnMe) {
            switchFire(false);
            _ifMouseDownOnMe = false;
        }
        // Zoom switches the beam off and drops the target on every frame it is on, even without a
        // press.
        if (GameGlobalVariables.MenuElements.ZOOM_IS_ON) {
            switchFire(false);
            if (_destinationGameObject) { _destinationGameObject.SendMessage("HideHPBar", SendMessageOptions.DontRequireReceiver); }
            _destinationGameObject = null;
        }

        // While any menu is open, pointer-up handling and firing are skipped entirely.
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu")) {
            return;
        }
        if (GameplayInput.MainInputPointer.up) {
            if (_destinationGameObject) { _destinationGameObject.SendMessage("HideHPBar", SendMessageOptions.DontRequireReceiver); }
            _waitForMouseUp = false;
            _destinationGameObject = null;
        }

        // While held, the path is rechecked every frame, so turning a mirror or moving a target
        // breaks the beam as soon as the check fails. Releasing fire or leaving FIRE mode also
        // switches it off.
        if (_ifMouseDownOnMe) {
            OnMouseUpOutsideOffScreen();
            if (GameGlobalVariables.WEAPON_MODE == WeaponModes.FIRE && GameGlobalVariables.PLAYER_IS_FIRING) {
                if (pathExist(_playerTransform, _myTransform, new List<Transform>(), false)) {
                    reflectFire();
                } else {
                    _gridControl.closeFreezingMode();
                    switchFire(false);
                }
            } else {
                switchFire(false);
            }
        }
    }

    /// <summary>
    /// Creates the preview on first show and connects it to player and mirror; hiding lets the
    /// preview destroy its own GameObject. Asking for the state it already has does nothing.
    /// </summary>
    private void showReflectLine(bool visible) {
        if (visible == (_mirrorReflection != null)) {
            return;
        }
        if (visible) {
            if (_mirrorReflection == null) {
                GameObject gameObject = (GameObject)GameObjectFactory.InstantiateWithDebug(_mirrorReflectionPattern);
                _mirrorReflection = gameObject.GetComponent<MirrorReflectionLine>();
            }
            _mirrorReflection.makeConnection(_playerTransform, transform);
        } else {
            if (_mirrorReflection) {
                _mirrorReflection.onDestroy();
            }
        }
    }

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- event methodes -------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    
    public override void OnMouseDown() {
        // A press starts only after the menu, play, drag and game-over guards pass, no destination
        // is active and a valid path exists; a failed path shows the stored reason 0.8 above the
        // mirror.
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu")) { return; }
        if (!GameGlobalVariables.MAY_PLAY) { return; }
        if (GameGlobalVariables.IS_IN_DRAG_MODE && !GameGlobalVariables.PLAYER_IS_THROWING_OBJECT_OFF) { return; }
        if (GameGlobalVariables.GAME_OVER) { return; }
        if (_destinationGameObject != null) { return; }

        if (!pathExist(_playerTransform, _myTransform, new List<Transform>(), false)) {
            _errorInfo3DTextControl.enableErrorInfo(_myTransform.position + Vector3.up * 0.8f, _currentError);
            return;
        }

        if (_waitForMouseUp) { return; }
        // The bullet maker aims at this mirror before the path is checked again; a failed second
        // check runs reflectFire in message-only mode, which stops the player's fire and shows an
        // error.
        _playerBulletMaker.setTheTargetForFire(this.transform);

        // controles that no gui element is clicked
        if (!GameGlobalVariables.MAY_PLAY) { return; }
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu")) { return; }

        if (!pathExist(_playerTransform, _myTransform, new List<Transform>(), false)) {
            reflectFire(false, null, false);
            return;
        }

        // The mirror statistics count a press only when none is already active.
        if (!_ifMouseDownOnMe) {
            JSCallControl.statistics.mirrorStatistics.total++;
        }
        _ifMouseDownOnMe = true;
    }

    public override void OnMouseUp() {
        if (!GameGlobalVariables.MAY_PLAY) { return; }
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu")) { return; }
    }

    /// <summary>
    /// Walks the reflection chain recursively from fromObject via toObject and returns true only if
    /// it ends on an Enemy or MoveableObjectOnFire that can be shot within fireRange.
    /// </summary>
    private bool pathExist(Transform fromObject, Transform toObject, List<Transform> allPrevMirrorsParam, bool isFirstNode) {
        Vector3 reflectDir;
        Vector3 fromPosition = fromObject.position;
        // The source height is fixed at 2.3, whatever the source object's own y.
        fromPosition.y = 2.3f;
        Transform surface = toObject.Find("surface");
        reflectDir = Vector3.Reflect(toObject.position - fromPosition, surface.forward);
        reflectDir.y = 0;
        // Reflections more than 84 degrees off the surface's forward axis are rejected, for
        // example a ray arriving from behind or running nearly along the surface.
        if (Vector3.Angle(reflectDir, surface.forward) > 84f) { return false; }
        
        GameObject tempGameObjectOrg = MirrorReflectionLine.getObjectOnPathMirrorReflection(toObject.position, reflectDir);
        GameObject tempGameObject = tempGameObjectOrg;
        if (tempGameObject == null) {
            _currentError = ErrorCommunicats.NO_OBJECT_ON_REFLECTION_PATH;
            return false;
        }
        if (tempGameObject != null) {
            tempGameObject = tempGameObject.transform.root.gameObject;
        }

        // Each source is listed before recursing. For a chain player→A→B→A, the call from A to B
        // comes round a second time, finds A listed and fails.
        if (allPrevMirrorsParam.IndexOf(fromObject) != -1) {
            _currentError = ErrorCommunicats.NO_OBJECT_ON_REFLECTION_PATH;
            return false;
        }
        // Adds the source-to-mirror segment, and the last step adds mirror-to-target: with legs of
        // 30, 40 and 45 the sum of 115 exceeds 110 and the check fails.
        float d = Vector3.Distance(fromObject.transform.position, toObject.transform.position);
        distance = distance + d;
        if (tempGameObject.GetComponent<MirrorControl>() != null) {
            allPrevMirrorsParam.Add(fromObject);
            return pathExist(toObject, tempGameObject.transform, allPrevMirrorsParam, true);
        } else {
            // A hit root that is neither a mirror nor tagged MoveableObjectOnFire or Enemy ends at
            // return false. A tagged target whose GameElement reports canShot false fails without
            // changing _currentError.
            if (tempGameObject.tag == "MoveableObjectOnFire" || tempGameObject.tag == "Enemy") {
                d = Vector3.Distance(toObject.transform.position, tempGameObject.transform.position);
                distance = distance + d;
                GameElement gameElement = tempGameObject.GetComponent<GameElement>();
                if ((gameElement != null) && !gameElement.canShot()) {
                    return false;
                } else {
                    return distance <= fireRange;
                }
            }
        }
        return false;
    }

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- publicPrivateMethodes ------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    
    public void reflectFire(bool byOtherMirror = false, Transform otherMirrorTransform = null, bool isntOnlyForMessage = true) {
        // Does nothing outside FIRE mode; distance is cleared here before this method's own path
        // check.
        if (GameGlobalVariables.WEAPON_MODE != WeaponModes.FIRE) { return; }
        distance = 0;
        // Message-only mode stops the player's fire and shows an error, then returns without
        // aiming the beam.
        if (!isntOnlyForMessage) {
            _playerBulletMaker.switchFire(false);
            if (distance > fireRange) {
                _errorInfo3DTextControl.enableErrorInfo(_myTransform.position + Vector3.up * 0.8f, ErrorCommunicats.TARGET_IS_TO_FAR);
                switchFire(false);
            } else {
                _gridControl.closeFreezingMode();
                _errorInfo3DTextControl.enableErrorInfo(_myTransform.position + new Vector3(0, 2.2f, 0), ErrorCommunicats.NO_OBJECT_ON_REFLECTION_PATH);
            }
            return;
        }

        // The path is traced from the sending mirror when one is given, else from the player. On
        // failure the player's fire stops, and the summed distance picks a too-far or no-object
        // message.
        if (!pathExist((otherMirrorTransform == null) ? _playerTransform : otherMirrorTransform, _myTransform, new List<Transform>(), !byOtherMirror)) {
            _playerBulletMaker.switchFire(false);
            if (distance > fireRange) {
                _errorInfo3DTextControl.enableErrorInfo(_myTransform.position + Vector3.up * 0.8f, ErrorCommunicats.TARGET_IS_TO_FAR);
                switchFire(false);
            } else {
                _errorInfo3DTextControl.enableErrorInfo(_myTransform.position + new Vector3(0, 2.2f, 0), ErrorCommunicats.NO_OBJECT_ON_REFLECTION_PATH);
            }
            return;
        }

        Vector3 reflectDir;
        Vector3 fromPosition;
        if (byOtherMirror) {
            fromPosition        = otherMirrorTransform.position;
        } else {
            fromPosition        = _playerTransform.position;
        }
        // Unlike pathExist, the reflected vector's height is set to the source's height above this
        // mirror before the 84-degree test. A large height difference can therefore fail here with
        // BAD_ANGLE; the vector is flattened again for the ray.
        reflectDir              = Vector3.Reflect(_myTransform.position - fromPosition, mirrorPartToBeRotated.transform.forward);
        reflectDir.y            = fromPosition.y - _myTransform.position.y;
        if (Vector3.Angle(reflectDir, mirrorPartToBeRotated.transform.forward) > 84f) {
            _errorInfo3DTextControl.enableErrorInfo(_myTransform.position + new Vector3(0, 2.2f, 0), ErrorCommunicats.BAD_ANGLE);
            _playerBulletMaker.switchFire(false);
            return;
        }
        reflectDir.y            = 0;
        GameObject tempGameObject   = MirrorReflectionLine.getObjectOnPathMirrorReflection(_myTransform.position, reflectDir);

        if (tempGameObject == null) {
            _playerBulletMaker.switchFire(false);
            return;
        } else {
            // The hit's root becomes the destination and gets ShowHPBar; the player's fire is
            // switched on and switchFire aims this mirror's bolt at it.
            tempGameObject = tempGameObject.transform.root.gameObject;
            _destinationGameObject = tempGameObject;
            tempGameObject.SendMessage("ShowHPBar", SendMessageOptions.DontRequireReceiver);
            _playerBulletMaker.switchFire(true);
            switchFire(true, tempGameObject);
        }
    }

    /// <summary>
    /// With isHit, reflectFire re-runs using the sender's transform as origin; otherwise this
    /// mirror's beam is switched off.
    /// </summary>
    public void switchIAmHitByReflectedFire(MirrorControl.HitByMirrorFireMessageStruct hitByMirrorFireMessageStructValue) {
        if (GameGlobalVariables.WEAPON_MODE != WeaponModes.FIRE) { return; }
        if (hitByMirrorFireMessageStructValue.isHit) {
            reflectFire(hitByMirrorFireMessageStructValue.isHit, hitByMirrorFireMessageStructValue.shootingObjectTransform);
        } else {
            switchFire(false);
        }
    }

    public void switchFire(bool isOn, GameObject gameObjectToBeShot = null) {
        // Off branch, also taken for on requests outside FIRE mode: the renderer and
        // _ifMouseDownOnMe both take isOn, and the light changes only when dynamic lights are on.
        if (!isOn || (GameGlobalVariables.WEAPON_MODE != WeaponModes.FIRE)) {
            _myLightningBolt.target = null;
            _fireBeamParticleRenderer.enabled = _ifMouseDownOnMe = isOn;
            if (GameGlobalVariables.Quality.DYNAMIC_LIGHTS_ON) {
                _lightningBoltLight.enabled = isOn;
            }
            // The last target is told it is no longer hit and then forgotten.
            if (_remeberedLastGameObject) {
                HitByMirrorFireMessageStruct hitByMirrorFireMessageStruct = new HitByMirrorFireMessageStruct();
                hitByMirrorFireMessageStruct.isHit = false;
                hitByMirrorFireMessageStruct.shootingObjectTransform = null;
                _remeberedLastGameObject.SendMessage("switchIAmHitByReflectedFire", hitByMirrorFireMessageStruct);
                _remeberedLastGameObject = null;
            }

            return;
        }
        
        if (gameObjectToBeShot) {
            if (gameObjectToBeShot.tag == "MoveableObjectOnFire" || gameObjectToBeShot.tag == "Enemy") {
                HitByMirrorFireMessageStruct hitByMirrorFireMessageStruct = new HitByMirrorFireMessageStruct();
                // Moving to a new target first releases the previous one, so it is not left marked
                // as hit.
                if (_remeberedLastGameObject != gameObjectToBeShot) {
                    if (_remeberedLastGameObject != null) {
                        hitByMirrorFireMessageStruct.isHit = false;
                        hitByMirrorFireMessageStruct.shootingObjectTransform = null;
                        _remeberedLastGameObject.SendMessage("switchIAmHitByReflectedFire", hitByMirrorFireMessageStruct);
                    }
                    _remeberedLastGameObject = gameObjectToBeShot;
                }
                _myLightningBolt.target = gameObjectToBeShot.transform;
                hitByMirrorFireMessageStruct.isHit = true;
                hitByMirrorFireMessageStruct.shootingObjectTransform = _myTransform;
                // Sent on every call, so a target receives isHit true on every frame Update keeps
                // calling reflectFire.
                gameObjectToBeShot.SendMessage("switchIAmHitByReflectedFire", hitByMirrorFireMessageStruct);
                _fireBeamParticleRenderer.enabled = isOn;
                if (GameGlobalVariables.Quality.DYNAMIC_LIGHTS_ON) {
                    _lightningBoltLight.enabled = isOn;
                }
            } else {
                // A root without either tag, and likewise no object at all in the branch below,
                // stops the player's fire, shows the no-object message and hides the beam.
                _playerBulletMaker.switchFire(false);
                _errorInfo3DTextControl.enableErrorInfo(_myTransform.position + new Vector3(0, 2.2f, 0), ErrorCommunicats.NO_OBJECT_ON_REFLECTION_PATH);
                _fireBeamParticleRenderer.enabled = false;
                if (GameGlobalVariables.Quality.DYNAMIC_LIGHTS_ON) {
                    _lightningBoltLight.enabled = false;
                }
            }
        } else {
            _playerBulletMaker.switchFire(false);
            _errorInfo3DTextControl.enableErrorInfo(_myTransform.position + new Vector3(0, 2.2f, 0), ErrorCommunicats.NO_OBJECT_ON_REFLECTION_PATH);
            _fireBeamParticleRenderer.enabled = false;
            if (GameGlobalVariables.Quality.DYNAMIC_LIGHTS_ON) {
                _lightningBoltLight.enabled = false;
            }
        }
    }

    /// <summary>
    /// When this mirror goes away, the reflection-line component, if one exists, is passed to
    /// Destroy.
    /// </summary>
    public void OnDestroy() {
        if (_mirrorReflection != null) {
            Destroy(_mirrorReflection);
        }
    }

    public void rotateMirror() {
        // val is the next quarter index: myRotationID 2 gives val 3 and a target of 90*3+45 = 315
        // degrees about Y.
        int val = (1 + myRotationID) % 4;
        // The turn is skipped when the surface is more than 160 degrees away from that target.
        if (Quaternion.Angle(mirrorPartToBeRotated.transform.rotation, Quaternion.AngleAxis(90 * val + 45, Vector3.up)) > 160) {
            return;
        }

        iTween iTweenComponend = mirrorPartToBeRotated.GetComponent<iTween>();
        // A running tween is removed first so the new RotateTo does not compete with it.
        if (iTweenComponend != null) {
            Destroy(iTweenComponend);
        }
        // Increments, then wraps, so 3 becomes 0 with a target of 45 degrees; easeOutBack
        // overshoots slightly before settling.
        myRotationID = (myRotationID += 1) % 4;

        JSCallControl.statistics.mirrorStatistics.turned++;
        iTween.RotateTo(mirrorPartToBeRotated, iTween.Hash("rotation", Vector3.up * 90 * myRotationID + new Vector3(0, 45, 0), "easetype", iTween.EaseType.easeOutBack));
    }

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- OverwritteableMethodes -----------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    
    private void initBaseActions() {
        // Hooks the base class's hover callbacks: entering or hovering shows the preview line, and
        // leaving hides it.
        _onEndMouseEnter = onEndMouseEnter;
        _onEndMouseOver  = onEndMouseOver;
        _onInitMouseExit = onInitMouseExit;
    }

    private void onEndMouseEnter() {
        showReflectLine(true);
    }

    private void onEndMouseOver() {
        // Hovering recreates the preview only when it is absent, for example after it destroyed
        // itself at game over.
        if (_mirrorReflection == null) {
            showReflectLine(true);
        }
    }

    private bool onInitMouseExit() {
        showReflectLine(false);
        return true;
    }
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- getter/setter --------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
}
