/*
 * Base component for game elements and enemies. It holds health, shield, score and status flags,
 * owns an optional floating health bar, and drives dissolve and outline shader effects on the
 * renderer materials it collects. Subclasses call initBase first to cache the Main, GridControl
 * and BulletMaker singletons, the MBInteractiveObject component and the dissolve guide texture,
 * and optionally to create or reuse a "Health3DTextRoot" child; most members below rely on those
 * cached references. The setters for maxHealth, shield and scoreForThisElement push each change
 * into the health bar when one exists, and the first switch of killed to true dispatches a
 * scripted trigger event. Mouse handlers run a pair of delegates, where the "init" delegate can
 * veto the "end" one by returning false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Базовый класс для всех элементов и врагов.
/// </summary>
public class GameElement : FMonoBehaviour
{
    /// <summary>
    /// Value type grouping the parameters of one health decrease: power against health and against
    /// shield, knockback, stun, slows and vulnerabilities. Being a struct, it is copied whenever it
    /// is assigned or passed by value.
    /// </summary>
    public  struct DecreaseHealthObject
    {
        public   float     normalPower;
        public   float     onShieldPower;
        public   float     delayIfKillAppears;
        public   bool      waterProjectile;
        public   bool      earthProjectile;
        public   DecreaseHealthType skillType;
        public   int       id_object_that_has_been_thrown;
        public  bool knockback;
        public  Vector3 knockbackVec3;
        public  float knockbackDistance;
        public float stunTime;
        public float slow;
        public float attack_slow;
        public float shieldVulnerability;
        public float drainVulnerability;
    }
    
    /// <summary>
    /// Invoked by the shield setter only when the stored value actually changes;
    /// setShieldWithoutSetter never invokes it.
    /// </summary>
    protected Action onShieldChange;

    protected bool _isNpc;
    protected MBInteractiveObject _mbInteractiveObject = null;
    [HideInInspector]
    public    bool addsToScore = false;
    /// <summary>
    /// Backing field of killed; write through the property so that the trigger event is dispatched.
    /// </summary>
    private  bool      _killed       = false;
    public float externalDrainVulnerabilityFactor = 1f;
    public bool isDrainVulnerable = false;
    /// <summary>
    /// Set by determineIfThisRobotHasHP, which inithealthBar calls.
    /// </summary>
    protected    bool      _hasBeenSpawnedWithHP = false;
    //Если этот объект нужен для отображения в других частях игры не нужно появление баллончика при отсутствии зрения на главного героя
    public bool    actionMessageInView  = false;
    /// <summary>
    /// Set in initBase by a type test against RobotControl; changeShader uses it to pick the idle
    /// colour.
    /// </summary>
    private bool _imRobot = false;
    
    private float _shield = 0f;
    protected Main _main;

    [HideInInspector]
    public float initialShieldValue = 0f;

    // mMaxShieldValue is the max shield value that the object has.
    // _shield is the current shield value on the object.
    private float mMaxShieldValue = 0f;

    private  float _scoreForThisElement = 0f;

    private bool _iAmAimed = false;

    [HideInInspector]
    public float slowDownTime = 0f;
    public float _stunTime = 0f;

    [HideInInspector]
    public float blockStunForSec = 1f;

    private bool _waterMineInView = false;

    protected float _timeLastDisplayedDamage = 0f;
    protected float _lastDisplayedDamage = 0f;

    /// <summary>
    /// Start of the current accumulation window in checkAndAddActionToProtectionSystem.
    /// </summary>
    protected float _timeLastAddedScoreScoreAdd = 0f;
    protected float _lastAddedScore = 0f;

    /// <summary>
    /// Stays -1 until the myID setter is used.
    /// </summary>
    protected int _myID = -1;
    [HideInInspector]
    public int myID
    {
        get
        {
            return _myID;
        }
        // For ID 683 the setter writes texture offsets into _textControl, so the health bar must
        // already exist before that ID is assigned; every other ID leaves the bar untouched.
        set
        {
            _myID = value;
            switch (_myID)
            {
                case 683:

                    _textControl.additionalTextureX = -20;
                    _textControl.additionalTextureY = 80;
                    break;

                default: 
                    break;
            }
            
        }
    }

    /// <summary>
    /// Only an exact maxHealth of 0 counts as spawned without HP; any other value, negatives
    /// included, counts as having HP.
    /// </summary>
    private void determineIfThisRobotHasHP()
    {
        if (_maxHealth == 0)
        {
            _hasBeenSpawnedWithHP = false;
        }
        else
        {
            _hasBeenSpawnedWithHP = true;
        }        
    }

    [HideInInspector]
    public bool killed
    {
        get
        {
            return _killed;
        }
        // The event fires only on a false-to-true change: setting true twice, or setting false,
        // dispatches nothing. Dispatch happens before _killed is written, so a handler that reads
        // killed synchronously still sees false.
        set
        {
            if(value == true)
            {
                if(_killed != value)
                {
                    dispatchScriptableTriggerStepEvent("eOnTrigStep");
                }
            }
            _killed = value;
        }
    }

    protected Texture _sliceGuideTexture;
    private float _sliceAmount;
    [HideInInspector]
    public float sliceAmount
    {
        get
        {
            return _sliceAmount;
        }
        // Only an exact 1f starts the coroutine. sliceHide's Lerp reaches exactly 1 only when 0.7
        // * deltaTime is at least 1, because Mathf.Lerp clamps t. The 0.999 used by the invisible
        // setter never starts it.
        set
        {
            _sliceAmount = value;

            if (_sliceAmount == 1f)
            {
                // Starting the coroutine by its string name lets it be stopped by the same name.
                // The delay is read from a per-ID array indexed through myID.
                StartCoroutine("maySetSliceAmountAgain", GamePlay.Enemy.REACTION_DELAY_ROBOT07[GamePlay.Enemy.getMyIDInArray(myID)]);
            }
        }
    }
    /// <summary>
    /// The maySetSliceAmountAgain coroutine sets this back to true.
    /// </summary>
    [HideInInspector]
    public bool maySetSliceAmount = true;

    #region Actions
    
    /// <summary>
    /// Each input has an init delegate, whose false result stops handling, and an end delegate,
    /// which runs after the init delegate has passed.
    /// </summary>
    protected delegate bool CustomActionBool();
    protected delegate void CustomAction();

    protected const int ACTION_HASH = 0;
    protected const int ACTION_HEALTH = 1;
    protected const int ACTION_SCORE = 2;

    protected CustomActionBool _onInitMouseEnter;
    protected CustomAction _onEndMouseEnter;
    protected CustomActionBool _onInitMouseOver;
    protected CustomAction _onEndMouseOver;
    protected CustomActionBool _onInitMouseExit;
    protected CustomAction _onEndMouseExit;
    protected CustomActionBool _onInitMouseDown;
    protected CustomAction _onEndMouseDown;
    protected CustomActionBool _onInitMouseUp;
    protected CustomAction _onEndMouseUp;

    #endregion

    protected GridControl _gridControl;
    protected BulletMaker _playerBulletMaker;

    protected Transform _myTransform;

    /// <summary>
    /// Filled lazily by collectMaterials through getMaterials or sliceHide; changeShader does
    /// nothing while this is null or empty.
    /// </summary>
    protected Material[] _myMaterials;
    [HideInInspector]
    public bool _controlMaterials = false;

    /// <summary>
    /// The maximum defaults to 100 while current health starts at 0, so a freshly created bar reads
    /// 0/100 unless a subclass sets _health first.
    /// </summary>
    private float _maxHealth = 100;
    protected float _health = 0f;
    /// <summary>
    /// Health accumulated inside the current protection-system window, reset when the window ends.
    /// </summary>
    private float _storeHealthTaken = 0f;

    protected FriendJSON _friend = null;

    /// <summary>
    /// Null until initBase or enableHealthBar creates or finds the health bar.
    /// </summary>
    protected  IHealthBar  _textControl;
    protected bool            _healthBarShow;
    /// <summary>
    /// showHealthBarPermanently stores the inverse of its argument here.
    /// </summary>
    protected bool            _controlText = true;
    protected bool _blueHealthBar;
    /// <summary>
    /// Set by enableHealthBar so that a later initBase keeps the _healthBarShow value chosen there.
    /// </summary>
    protected bool _externalManageHealthBar = false;

    protected bool _ifMouseDownOnMe = false;

    [HideInInspector]
    public bool iWasInteruptedShoot   = false;

    [HideInInspector]
    public bool iWasHitByFireProjectile = false;

    [HideInInspector]
    public bool iWasHitByFireBeam = false;

    [HideInInspector]
    public bool iWasHitByWater = false;

    [HideInInspector]
    public bool iWasHitByEarth = false;

    [HideInInspector]
    public float energyForThisElementOnDrop = 25;

    protected float _counterOnHealthBar = 100f;

    [HideInInspector]
    public float slowDownFactor = 1f;

    protected bool _canShot = true;

    private GameObject _shieldInstant;

    protected float _heightOfObject = -1f;

    [HideInInspector]
    public bool iAmNPC = false;
    
    [HideInInspector]
    public float maxHealth
    {
        get
        {
            return _maxHealth;
        }
        // The bar receives truncated ints: health 37.9 with maximum 100.6 shows as 37/100.
        set
        {
            _maxHealth = value;

            if (_textControl == null) return;
            
            _textControl.changeHpProgress((int)_health, (int) _maxHealth, false);
        }
    }
    [HideInInspector]
    public float shield
    {
        get
        {
            return _shield;
        }
        // Floats are compared exactly, so any change, however small, refreshes the bar silently
        // and then notifies onShieldChange.
        set
        {
            bool different = !(_shield == value);
            _shield = value;

            if (different && _textControl != null)
            {
                _textControl.silentChangeHpProgress((int) _health, (int) _maxHealth);
            }

            if (different && onShieldChange != null)
            {
                onShieldChange();
            }
        }
    }

    /// <summary>
    /// Skips the bar refresh and the onShieldChange notification, and leaves maxShieldValue
    /// unchanged.
    /// </summary>
    public void setShieldWithoutSetter(float pNewShieldValue)
    {
        _shield = pNewShieldValue;
    }

    public float maxShieldValue
    {
        get
        {
            return mMaxShieldValue;
        }
        // The stored maximum is never below the current shield: setting 10 while the shield is 25
        // stores 25. Set the shield first if the maximum should follow it.
        set
        {
            mMaxShieldValue = value;
            if (mMaxShieldValue < _shield)
            {
                mMaxShieldValue = _shield;
            }
        }
    }

    [HideInInspector]
    public float scoreForThisElement
    {
        get
        {
            return _scoreForThisElement;
        }
        set
        {
            _scoreForThisElement = value;
            if (_textControl != null)
            {
                _textControl.setScore(_scoreForThisElement);
            }
        }
    }

    [HideInInspector]
    public bool iAmAimed
    {
        get
        {
            return _iAmAimed;
        }
        set
        {
            _iAmAimed = value;
        }
    }

    [HideInInspector]
    public float stunTime
    {
        get
        {
            return _stunTime;
        }
        set
        {
            _stunTime = value;
        }
    }

    [HideInInspector]
    public bool waterMineInView
    {
        get
        {
            return _waterMineInView;
        }
        set
        {
            _waterMineInView = value;
        }
    }
    private bool _highLighted = false;
    [HideInInspector]
    public bool highLighted
    {
        get
        {
            return _highLighted;
        }
        set
        {
        }
    }

    public bool invisible
    {
        get
        {
            return _invisible;
        }
        // Setting true switches to the dissolve shader before _invisible is written, because
        // changeShader returns early once invisible is true. It then sets sliceAmount to 0.999,
        // which is below the 1f that would start the coroutine, applies one sliceHide step and
        // disables the bar, so _textControl must exist. Setting false only clears the flag and
        // restores no shader.
        set
        {
            if (value)
            {
                changeShader(GameGlobalVariables.Shaders.SHADER_DISOLVE, Color.white, true);
                sliceAmount = 0.999f;
                sliceHide();
                _textControl.enabled = false;
                #region Disable only for this target
                // The player's fire is switched off only when the lightning bolt is aimed at this
                // transform.
                if (_playerBulletMaker.lightnigBolt.target == transform)
                {
                    _playerBulletMaker.switchFire(false, false, false, true, true);
                }
                #endregion
            }
            _invisible = value;
        }
    }
    private bool _invisible = false;

    /// <summary>
    /// Must run before most other members, since it fills the cached singletons, the transform and
    /// the interactive-object reference. The bar prefab colour comes from blueHealthBar; the bar is
    /// created only when requested and not already present.
    /// </summary>
    protected void initBase(bool pControlMaterials = false, bool pHealthBarShow = false, bool blueHealthBar = false)
    {
        _main = Main.getInstance();
        _mbInteractiveObject = gameObject.GetComponent<MBInteractiveObject>();
        _imRobot = this is RobotControl;
        _sliceGuideTexture = Resources.Load("Textures/DissolveGuide") as Texture;
        // Keeps the choice made earlier through enableHealthBar.
        if (!_externalManageHealthBar)
        {
            _healthBarShow = pHealthBarShow;
        }
        
        _blueHealthBar = blueHealthBar;
        highLighted = false;
        _controlMaterials = pControlMaterials;
        _myTransform = gameObject.transform;
        _gridControl = GridControl.getInstance();
        _playerBulletMaker = BulletMaker.getInstance();
        if (_healthBarShow && _textControl == null)
        {
            GameObject parentGo;
            if (_blueHealthBar)
            {
                parentGo = Resources.Load("Healthbar/Health3DTextRootBlue") as GameObject;
            }
            else
            {
                parentGo = Resources.Load("Healthbar/Health3DTextRootRed") as GameObject;
            }
            GameObject go;
            // An existing child with this name is reused instead of spawning a second bar.
            Transform healthBarTransform = transform.Find("Health3DTextRoot");
            if (healthBarTransform == null)
            {
                // Spawned 2 units above the element and parented to it, so it follows the
                // element's movement.
                go = GameObjectFactory.InstantiateWithDebug(parentGo, transform.position + Vector3.up * 2, parentGo.transform.rotation) as GameObject;
                go.transform.parent = transform;
            }
            else
            {
                go = healthBarTransform.gameObject;
            }
            _textControl = go.GetComponent<Healh3DTextControl>();
            _textControl.changeHpProgress((int)_health, (int)_maxHealth, false);
            _textControl.setScore(scoreForThisElement);
            // The bar starts disabled until ShowHPBar or another caller enables it.
            _textControl.enabled = false;
        }

        // This flag flattens the element along z to 0.01 of a unit.
        if (GameGlobalVariables.EasterEggs.ENEMY_PAPER)
        {
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, 0.01f);
        }
    }

    /// <summary>
    /// Alerts each other active robot on the same level, passing this transform as the alarm
    /// position. Null entries, inactive robots, robots on other levels and this element itself are
    /// skipped. Needs initBase to have run.
    /// </summary>
    public void askForSupport()
    {
        int myLevelOn = _mbInteractiveObject.getLevel();

        RobotControl rc = null;

        for(int i = 0; i < _main.enemiesOnLevel.Count; i++)
        {
            rc = _main.robotControlsOnLevel[i];
            if (rc != null && rc.gameObject.activeSelf && rc.GetComponent<MBInteractiveObject>().getLevel() == myLevelOn && rc != this)
            {
                rc.startSupportAlarmOnPosition(_myTransform, -1);
            }
        }
    }

    /// <summary>
    /// Virtual, so subclasses can return a different transform as the drain destination; the
    /// default is the element itself.
    /// </summary>
    public virtual Transform getDstPointForDrain()
    {
        return transform;
    }

    /// <summary>
    /// Collects the materials under this transform through GetAllMaterials with a list of shader
    /// names. Each named shader must be found by Shader.Find, because .name is read from its
    /// result.
    /// </summary>
    protected void collectMaterials()
    {        
        _myMaterials = GetAllMaterials.getAllMaterials(this.transform, new string[] 
                              {
                                  Shader.Find("Particles/Alpha Blended").name,
                                  Shader.Find("Particle/Mask Additive Tint").name,
                                  Shader.Find("FXMaker/Mask Additive Tint").name,
                                  Shader.Find("Particles/Additive").name,
                                  Shader.Find("Transparent/Cutout/Soft Edge Unlit").name,
                                  Shader.Find("Transparent/Diffuse").name,
                                  Shader.Find("Garravel/Multiply").name
                              });
    }

    /// <summary>
    /// Collects the materials lazily on the first call and reuses them afterwards.
    /// </summary>
    public Material[] getMaterials()
    {
        if (_myMaterials == null)
        {
            collectMaterials();
        }
        return _myMaterials;
    }


    /// <summary>
    /// max starts at zeros and min at float.MaxValue, so with no renderer the result is 0 -
    /// float.MaxValue, and tops that all lie below y = 0 still report 0 as the top. Example: one
    /// renderer with center.y 1 and extents.y 2 gives 2 - (-1) = 3.
    /// </summary>
    public float getHeightOfObject()
    {
        float[] max = new float[3];
        float[] min = new float[] { float.MaxValue, float.MaxValue, float.MaxValue };
        findMax(transform, max);
        findMin(transform,min);
        return max[1] - min[1];
    }

    private void findMax(Transform transformParam, float[] dimension)
    {
        Renderer renderer = transformParam.GetComponent<Renderer>();        

        if (renderer)
        {
            // The top is lowered by half of extents.y: with center.y 1 and extents.y 2 this gives
            // 1 + 2 - 1 = 2 rather than 3.
            Vector3 max = renderer.bounds.center + renderer.bounds.extents + Vector3.up * -(renderer.bounds.extents.y / 2f);

            if (dimension == null)
            {
                dimension = new float[]{max.x, max.y, max.z};
            }
            else
            {
                if (max.x > dimension[0])
                {
                    dimension[0] = max.x;
                }

                if (max.y > dimension[1])
                {
                    dimension[1] = max.y;
                }

                if (max.z > dimension[2])
                {
                    dimension[2] = max.z;
                }
            }
        }

        // Depth-first over every descendant, sharing the same array so the maxima accumulate.
        foreach (Transform transform in transformParam)
        {
            findMax(transform, dimension);
        }

    }

    private void findMin(Transform transformParam, float[] dimension)
    {
        Renderer renderer = transformParam.GetComponent<Renderer>();

        if (renderer != null && renderer != null)
        {
            // Bottom of the renderer's bounds: center.y 1, extents.y 2 gives 1 - 2 = -1, so this
            // point lies below the one findMax uses.
            Vector3 max = renderer.bounds.center - renderer.bounds.extents;
            
            if (dimension == null)
            {
                dimension = new float[] { max.x, max.y, max.z };
            }
            else
            {                
                if (max.x < dimension[0])
                {
                    dimension[0] = max.x;
                }

                if (max.y < dimension[1])
                {
                    dimension[1] = max.y;
                }

                if (max.z < dimension[2])
                {
                    dimension[2] = max.z;
                }
            }
        }

        // Walks the children depth-first with the same shared array; the equality check skips the
        // node itself.
        foreach (Transform transform in transformParam)
        {
            if (transform == transformParam)
            {
                continue;
            }
            findMin(transform, dimension);
        }
    }

    /// <summary>
    /// Advances the dissolve by one step per call, so it is meant to be called every frame.
    /// Example: sliceAmount 0.5 with deltaTime 0.02 gives t = 0.014 and a new value of 0.507. NPC
    /// elements are left untouched.
    /// </summary>
    public void sliceHide()
    {
        if (_isNpc)
        {
            return;
        }

        if (_myMaterials == null)
        {
            collectMaterials();
        }
        
        sliceAmount = Mathf.Lerp(sliceAmount, 1f, 0.7f * Time.deltaTime);

        #region own
        int level = 0;
        if (_mbInteractiveObject == null) {
            // Without an interactive object, the level comes from height in 5-unit bands: y = 12.3
            // gives 2.
            level = (int)(this.transform.position.y / 5f);
        }
        else {
            level = _mbInteractiveObject.getLevel();
        }
        #endregion
        for (int a = 0; a < _myMaterials.Length; a++)
        {
            _myMaterials[a].shader = GameGlobalVariables.Shaders.SHADER_DISOLVE;
            _myMaterials[a].SetTexture("_SliceGuide", _sliceGuideTexture);
            _myMaterials[a].color = Color.white;
            _myMaterials[a].SetFloat("_SliceAmount", sliceAmount);
            #region own
            _myMaterials[a].SetFloat("_ModelLevel", level);
            #endregion
        }
    }

    /// <summary>
    /// Mathf.RoundToInt rounds .5 to the even number, so health 2.5 returns 2 and 3.5 returns 4.
    /// </summary>
    public int getCurrentHealth()
    {
        return Mathf.RoundToInt(_health);
    }
    public float getCurrentHealthFloat()
    {
        return _health;
    }
    /// <summary>
    /// Reverses the dissolve toward 0.01 at 1.3 * deltaTime per call. Unlike sliceHide it does not
    /// collect materials, so _myMaterials must already be filled, and it does not set _ModelLevel.
    /// </summary>
    public void sliceShowUp()
    {
        sliceAmount = Mathf.Lerp(sliceAmount, 0.01f, 1.3f * Time.deltaTime);

        for (int a = 0; a < _myMaterials.Length; a++)
        {
            _myMaterials[a].shader = GameGlobalVariables.Shaders.SHADER_DISOLVE;
            _myMaterials[a].SetTexture("_SliceGuide", _sliceGuideTexture);
            _myMaterials[a].color = Color.white;
            _myMaterials[a].SetFloat("_SliceAmount", sliceAmount);
        }
    }

    /// <summary>
    /// Needs an existing health bar.
    /// </summary>
    public void reInitHealthBar(HybridType pType, int pStars)
    {
        _textControl.reInitHealthBar(pType, pStars);
    }

    /// <summary>
    /// Wait for x seconds to change the variable of the script to be true
    /// </summary>
    /// <param name='delay'>
    /// Delay in seconds.
    /// </param>
    IEnumerator maySetSliceAmountAgain(float delay)
    {
        // After the delay, slicing is allowed again and the idle shader is restored, unless the
        // element is highlighted or invisible.
        yield return new WaitForSeconds(delay);
        maySetSliceAmount = true;
        if (!highLighted && !invisible)
        {
            changeShader(GameGlobalVariables.Shaders.SHADER_IDLE, Color.white);
        }
    }

    public void switchVisibilityOfTextRemotely(bool pIsVisible)
    {
        _textControl.switchVisibilityOfTextRemotely(pIsVisible);
    }

    public void showHealthBarPermanently(bool pIsVisible)
    {
        if (_textControl == null)
        {
            return;
        }
        // The bar is shown even when pIsVisible is false; the argument only decides _controlText.
        _textControl.showHealthBar();

        if (_controlText == !pIsVisible)
        {
            return;
        }
        _controlText = !pIsVisible;
    }

    /// <summary>
    /// Convenience method if "object" is already dead
    /// </summary>
    /// <returns>
    /// True or false if object already is dead
    /// </returns>
    public bool cheackIfDead()
    {
        // Same result as reading killed.
        if (killed)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The friend data and picture are stored only when a health bar exists; otherwise the call
    /// leaves everything unchanged.
    /// </summary>
    public void setTheFacebookFriend(bool hasFacebookFriendPicture, Texture2D facebookFriendPicture, FriendJSON pFriendJson)
    {
        if (_textControl == null)
        {
            return;
        }
        _friend = pFriendJson;
        _textControl.facebookFriend = hasFacebookFriendPicture;
        _textControl.facebookFriendTexture2D = facebookFriendPicture;
    }

    /// <summary>
    /// Para misiones con lava
    /// </summary>
    public void setIWasHitByFireProjectile()
    {
        iWasHitByFireProjectile = true;
    }

    /// <summary>
    /// Marks the bar as externally managed so a later initBase keeps this choice. The bar is
    /// created even when pEnable is false. Unlike initBase, it does not push the score into the
    /// bar.
    /// </summary>
    public void enableHealthBar(bool pEnable)
    {
        _healthBarShow = pEnable;
        _externalManageHealthBar = true;
        if (_textControl == null)
        {
            GameObject parentGo;
            if (_blueHealthBar)
            {
                parentGo = Resources.Load("Healthbar/Health3DTextRootBlue") as GameObject;
            }
            else
            {
                parentGo = Resources.Load("Healthbar/Health3DTextRootRed") as GameObject;
            }
            GameObject go;
            Transform healthBarTransform = transform.Find("Health3DTextRoot");
            if (healthBarTransform == null)
            {
                go = GameObjectFactory.InstantiateWithDebug(parentGo, transform.position + Vector3.up * 2, parentGo.transform.rotation) as GameObject;
                go.transform.parent = transform;
            }
            else
            {
                go = healthBarTransform.gameObject;
            }
            _textControl = go.GetComponent<Healh3DTextControl>();
            _textControl.changeHpProgress((int)_health, (int)_maxHealth, false);
            _textControl.enabled = false;
        }
    }

    /// <summary>
    /// Adds to the running total, then resets the total and restarts the window when the window has
    /// elapsed, when the element is dead, or when forceAdd is set. Example: a reset at t = 10 with
    /// a window of 2 means the next call after t = 12 starts a new window.
    /// </summary>
    protected void checkAndAddActionToProtectionSystem(float addHealth = 0f, bool forceAdd = false)
    {
        _storeHealthTaken += addHealth;

        if (_timeLastAddedScoreScoreAdd + GameGlobalVariables.PROTECTION_SYSTEM_ACTION_COUNT_TIME < Time.time || cheackIfDead() || forceAdd)
        {
            _storeHealthTaken = 0;
            _timeLastAddedScoreScoreAdd = Time.time;
        }
    }

    public void cheackAndAddMuliplyedScore(float multiplier)
    {
        // Adds the plain score to the level stats, then shows it above the health bar, or above
        // the element when there is no bar.
        GameGlobalVariables.LevelStats.SCORE += scoreForThisElement;
        CustomEvent showScoreEvent = new CustomEvent("showScoreOverTarget");
        showScoreEvent.addData(scoreForThisElement);
        showScoreEvent.addData(_textControl ? _textControl.transform : gameObject.transform);
        GameGlobalEventDispatcher.Instance.dispatchEvent(showScoreEvent);
    }

    protected void onGenerateLoot(Vector3 pPos)
    {
        // The loot factory drops at the element's own position, while Main receives pPos together
        // with the ID.
        RobotLootFactory.dropLoot(transform.position);
        _main.generateLoot(_myID, pPos);
    }

    /// <summary>
    /// Refreshes the HP flag, then redraws the bar. When _healthBarShow is true, _textControl must
    /// exist.
    /// </summary>
    public void inithealthBar()
    {
        determineIfThisRobotHasHP();
        if (_healthBarShow)
        {
            _textControl.changeHpProgress((int)_health, (int)maxHealth, false);
        }
    }

    #region Actions flags

    public bool canShot()
    {
        return _canShot;
    }

    #endregion

    public void changeShader(Shader pShader, Color pColor, bool withSliceTexture = false)
    {
        #region temp
        // The incoming colour is always replaced by the idle colour for robots or for other
        // objects.
        if (!_imRobot)
        {
            pColor = GameGlobalVariables.Colors.OBJECTS_IDLE;
        }
        else
        {
            pColor = GameGlobalVariables.Colors.ROBOT_IDLE;
        }
        #endregion

        // Only the first material is compared, so a mixed set whose first entry already uses
        // pShader is left as it is.
        if (_myMaterials == null ||	_myMaterials.Length == 0 || _myMaterials[0].shader == pShader || invisible)
        {
            return;
        }
    
        

        for (int a = 0; a < _myMaterials.Length; a++)
        {
            _myMaterials[a].shader = pShader;
            if (pShader == GameGlobalVariables.Shaders.SHADER_ON_MOUSE_OVER)
            {
                if (_myMaterials[a].HasProperty("_OutlinedColor"))
                {
                    _myMaterials[a].SetColor("_OutlinedColor", pColor);
                }
                if (withSliceTexture)
                {
                    _myMaterials[a].SetTexture("_SliceGuide", _sliceGuideTexture);
                }
            }
            else if (pShader == GameGlobalVariables.Shaders.SHADER_IDLE_ROBOTS)
            {
                // The robot idle shader receives the dissolve guide texture as its shield texture.
                _myMaterials[a].SetTexture("_ShieldTex", _sliceGuideTexture);
            }
        }
    }

    #region Damageprotection

    protected void OnDestroyedByProjectile()
    {
        // Stops the player's fire only when this element is its current target.
        if (BulletMaker.getInstance().checkIfTargetIsMe(transform))
        {
            BulletMaker.getInstance().switchFire(false, false, false, true, true);            
        }
    }

    #endregion

    #region Inputs

    /// <summary>
    /// The end delegate runs only when there is no init delegate or the init delegate returns true.
    /// </summary>
    public virtual void OnMouseDown()
    {
        if (_onInitMouseDown != null)
        {
            if (!_onInitMouseDown())
            {
                return;
            }
        }        

        if (_onEndMouseDown != null)
        {
            _onEndMouseDown();
        }
        
    }

    public virtual void OnMouseUp()
    {
        if (_onInitMouseUp != null)
        {
            if (!_onInitMouseUp())
            {
                return;
            }
        }
        
        if (_onEndMouseUp != null)
        {
            _onEndMouseUp();
        }        
    }

    /// <summary>
    /// Toggling happens only when the bar is enabled for display, in which case _textControl must
    /// exist.
    /// </summary>
    private void ShowHPBar()
    {
        if (_healthBarShow)
        {
            _textControl.enabled = true;
        }
    }

    private void HideHPBar()
    {
        if (_healthBarShow)
        {
            _textControl.enabled = false;
        }
    }

    /// <summary>
    /// Fires once after a press on this element ends with a release outside the game screen: it
    /// clears the flag, unfreezes the cursor and runs the exit actions. A release inside the screen
    /// only clears the flag.
    /// </summary>
    protected virtual void OnMouseUpOutsideOffScreen()
    {
        if (_ifMouseDownOnMe)
        {
            if (GameplayInput.MainInputPointer.up)
            {
                _ifMouseDownOnMe = false;
                if (!GFTools.isMousePositionOnGameScreen())
                {
                    GameGlobalVariables.FREEZED_MOUSE_CURSOR = false;
                    onMouseExitActions();
                }
            }
        }
    }

    /// <summary>
    /// Empty hook for subclasses, called when the pointer is released outside the screen.
    /// </summary>
    protected virtual void onMouseExitActions()
    {
        
    }

    protected virtual void dispatchScriptableTriggerStepEvent(string pEventName)
    {
        CustomEvent e = new CustomEvent(pEventName);
        // Without an interactive object the error is logged and no event is dispatched; otherwise
        // the event carries the scriptable reference ID.
        if (_mbInteractiveObject == null || _mbInteractiveObject.interactiveObject == null)
        {
            Debug.LogError("Unexpected lack of interactive object on this gameObject: " + gameObject.name);
            return;
        }
        e.addData(_mbInteractiveObject.interactiveObject.getScriptableRefID());
        GameGlobalEventDispatcher.Instance.dispatchEvent(e);
    }

    #endregion
}
