/*
 * Destroys a grid object on request. kill counts the destruction, may end the grid's freezing
 * mode, raises "on_kill_event" and starts a coroutine. After a random wait the coroutine spawns a
 * sound and an explosion-and-smoke effect, clears grid and interactive-object state and removes
 * the GameObject. Start must have run first, because kill and the coroutine use the transform,
 * grid and bullet-maker references it caches and the sound prefab it picks from myID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestoryObjectControl : IDestroyObjectControl {

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- private variables -------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------

    private GameObject _explotionPrefab;
    private Transform _myTransform;
    private GridControl _gridControl;
    private BulletMaker _playerBulletMaker;
    /// <summary>
    /// Sound prefab chosen once in Start from myID; every later destruction of this object spawns
    /// it.
    /// </summary>
    private PrefabEnum _prefabEnumForDynamicSound;

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- BaseMethodes ---------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------

    void Start () {
        _myTransform        = gameObject.GetComponent<Transform>();
        _gridControl        = GridControl.getInstance();
        _playerBulletMaker  = BulletMaker.getInstance();
        // myID is tested against the fixed values and ranges in order and the first match wins; an
        // ID in none of them, for example 300, falls through to the plain metal sound.
        if (myID == 1 || myID == 265 || MathTools.isInRange(myID, 257, 264) || MathTools.isInRange(myID, 266, 268)) {
            _prefabEnumForDynamicSound = PrefabEnum.DYNAMIC_SOUND_DESTROY_WOOD;
        } else if (MathTools.isInRange(myID, 276, 279) || MathTools.isInRange(myID, 626, 629) || MathTools.isInRange(myID, 631, 634)) {
            _prefabEnumForDynamicSound = PrefabEnum.DYNAMIC_SOUND_DESTROY_PLASTIC;
        } else if (MathTools.isInRange(myID, 255, 256)) {
            _prefabEnumForDynamicSound = PrefabEnum.DYNAMIC_SOUND_DESTROY_METAL_LIGHT;
        } else if ((MathTools.isInRange(myID, 702, 709) || MathTools.isInRange(myID, 733, 735))) {
            _prefabEnumForDynamicSound = PrefabEnum.DYNAMIC_SOUND_DESTROY_STONE;
        } else {
            _prefabEnumForDynamicSound = PrefabEnum.DYNAMIC_SOUND_DESTROY_METAL;
        }
        // Collider resizing comes last, after the references and the sound choice are set.
        GFTools.ResizeColliderOfGameObject(gameObject, 1, 1);
    }

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- event methodes -------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    public void killImmedietly(float delay = 0) {
        // Forwards the delay unchanged, so with the default of 0 it behaves exactly like kill(0).
        kill(delay);
    }

    public override void kill(float delay = 0) {
        // Counted on every call; nothing here stops a second kill on the same object from counting
        // again and starting a second coroutine.
        JSCallControl.statistics.environmentStatistics.light_objects++;
        // Freezing mode is closed only for an undelayed kill of the object the player's bullet
        // maker is currently aimed at; delayed kills leave it as it is.
        if (delay == 0 && _playerBulletMaker.compareTarget(this.transform)) {
            _gridControl.closeFreezingMode();
        }
        dispatchEvent("on_kill_event");

        // The coroutine is started by its method name, so renaming destoryObject breaks this call.
        // The wait is drawn between half and all of delay: delay 2 gives 1 to 2 seconds, and delay
        // 0 gives 0.
        StartCoroutine("destoryObject", UnityEngine.Random.Range(delay / 2, delay));
    }

    /// <summary>
    /// Tells the attached MBInteractiveObject's interactive object to clear itself; a missing
    /// component or an unset interactiveObject simply ends the call.
    /// </summary>
    private void clearInteractiveObject() {
        MBInteractiveObject mbInteractiveObject = gameObject.GetComponent<MBInteractiveObject>();
        if (mbInteractiveObject == null) {
            return;
        }
        IInteractiveObject interactiveObject = mbInteractiveObject.interactiveObject;
        if (interactiveObject == null) {
            return;
        }
        interactiveObject.clear();
    }

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- publicPrivateMethodes ------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------

    private IEnumerator destoryObject(float delay) {
        yield return new WaitForSeconds(delay);
        // Effects are placed at the object's position plus the shared offset from
        // ExplosiveControl, read while the transform still exists.
        Vector3 lPos = _myTransform.position + ExplosiveControl.DESTROY_EXPLO_AND_SMOKE_Y_OFFSET;
        GameObjectFactory.getGameObject(_prefabEnumForDynamicSound, true, lPos, _myTransform.rotation, ExplosiveControl.DESTROY_DYNAMIC_SOUND_DURATION);
        GameObjectFactory.getGameObject(PrefabEnum.DESTROY_EXPLO_AND_SMOKE, true, lPos, Quaternion.identity, ExplosiveControl.DESTROY_EXPLO_AND_SMOKE_DURATION);
        // Grid and interactive-object state are cleared before Destroy, while this component and
        // its GameObject are still alive.
        clearGrid();
        clearInteractiveObject();
        Destroy(gameObject);
    }

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- OverwritteableMethodes -----------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- getter/setter --------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
}
