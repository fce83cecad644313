/*
 * Owns the player's character model and animation lookup: it swaps the visible model between male
 * and female, wires animations and hand hooks through the matching CharacterInterface, and answers
 * animation-group queries for other scripts. initCharacterInfo runs first to fill static arrays
 * and find PlayerRoot; setCharacter then instantiates a new model under PlayerRoot, calls
 * addAnimations, changeReferenceInScripts and changeClothes on it, and only then destroys the old
 * model. Item effects and clothes live in static fields, so they outlive this component. One
 * instance is found by name and cached.
 */
using System;
using midavik;
using UnityEngine;
using System.Collections.Generic;

//have to do assignment of animations to component and scripts here after loading assets
public class MainSwitchController : MonoBehaviour {

    //animation groups
    public const int RUN = 0;
    public const int IDLE = 1;
    public const int SHOOT_BEAM = 2;
    public const int DIES = 3;
    public const int TAKE_MINE_OUT = 4;
    public const int DROP_MINE = 5;
    public const int VICTORY = 6;
    public const int GET_HIT = 7;
    public const int CHANGE_WEAPON = 8;
    /// <summary>
    /// FemaleCharacter.determineGroupOfAnim never returns GET_HIT_MELEE, SHOOT_PROJECTILE,
    /// THROW_OBJECT_OFF or BEING_CAUGHT_IN_WEB; these ids serve only as requests to the switches
    /// below.
    /// </summary>
    public const int GET_HIT_MELEE = 9;
    public const int SHOOT_PROJECTILE = 10;
    public const int LOOK_RIGHT = 11;
    public const int LOOK_LEFT = 12;
    public const int STEP_RIGHT = 13;
    public const int STEP_LEFT = 14;
    public const int THROW_OBJECT_OFF = 15;
    public const int BEING_CAUGHT_IN_WEB = 16;

    //character ID
    public const int ID_MALE_CHARACTER = 0;
    /// <summary>
    /// setMale stores 0 and setFemale stores ID_FEMALE_CHARACTER; -1 after initCharacterInfo means
    /// no model has been chosen yet.
    /// </summary>
    public const int ID_FEMALE_CHARACTER = 1;

    private CharacterInterface _characterInfo;
    /// <summary>
    /// Head of a chain of item effects, with later effects appended through addNext. Being static,
    /// it survives Clean.
    /// </summary>
    private static IItemEffect _itemEffects;
    private static List<Item> _clothes;
    protected int _currentCharacterId;

    /// <summary>
    /// Every set fires OnChangeCharacterID with the new id, including the -1 from
    /// initCharacterInfo. setMale and setFemale set it before replacing _characterInfo, so a
    /// listener that queries animations during the callback still sees the previous character's
    /// data.
    /// </summary>
    public int currentCharacterId {
        get {
            return _currentCharacterId;
        }
        set {
            _currentCharacterId = value;
            if (OnChangeCharacterID != null)
                OnChangeCharacterID(value);
        }
    }

    public Action<int> OnChangeCharacterID;

    private GameObject _playerParent;
    private GameObject _playerRoot;
    private GameObject _player;
    private static MainSwitchController instance;


    /// <summary>
    /// Looks the object up by name on the first call and caches it; Clean clears the cache so the
    /// next call searches again.
    /// </summary>
    public static MainSwitchController getInstance() {
        if (instance == null)
            instance = Main.FindGameObject("MainSwitchController").GetComponent<MainSwitchController>();
        return instance;
    }



    /// <summary>
    /// Returns null until a model exists. The female branch builds the clone name from the prefab
    /// path: splitting "Player/Female/Prefabs/swapPart" on '/' and taking the last piece gives
    /// "swapPart", so the path begins "PlayerRoot/swapPart(Clone)/", the same name the male branch
    /// writes out.
    /// </summary>
    public Transform getEffectHandHook() {
        if (_player == null)
            return null;

        if (_currentCharacterId == ID_FEMALE_CHARACTER)
            return _playerParent.transform.Find("PlayerRoot/" + FemaleCharacter.PATH_TO_FEMALE_PREFAB.Split('/')[FemaleCharacter.PATH_TO_FEMALE_PREFAB.Split('/').Length - 1] + "(Clone)/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Spine3/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Fx_FireLaser");
        else
            return _playerParent.transform.Find("PlayerRoot/swapPart(Clone)/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Spine3/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Fx_FireLaser");
    }

    /// <summary>
    /// Destroys the effects and drops the chain, so the next addPerItemEffect starts a new one.
    /// </summary>
    public static void erasePerItemEffect() {
        if (_itemEffects != null)
            _itemEffects.destroy();
        _itemEffects = null;
    }

    /// <summary>
    /// Destroys the effects but keeps the chain, so createItemEffects can rebuild it later.
    /// </summary>
    public static void destroyPerItemEffect() {
        if (_itemEffects != null) 
            _itemEffects.destroy();
    }

    /// <summary>
    /// Translates a backend setting into an effect; the first becomes the head of the chain, later
    /// ones are appended.
    /// </summary>
    public static void addPerItemEffect(string pSetting) {
        IItemEffect tNextEffect = ItemBackendSettingTranslator.getItemEffect(pSetting);
        if (_itemEffects == null)
            _itemEffects = tNextEffect;
        else
            _itemEffects.addNext(tNextEffect);
    }

    public static void addPerItemEffect(IItemEffect pItemEffect) {
        if (_itemEffects == null)
            _itemEffects = pItemEffect;
        else
            _itemEffects.addNext(pItemEffect);
    }

    void OnDestroy() {
        OnChangeCharacterID = null;
    }
    
    /// <summary>
    /// Kept statically and applied by setCharacter on each model swap, so it must be set before
    /// setCharacter for the clothes to appear on the new model.
    /// </summary>
    public void setClothes(List<Item> pClothes) {
        _clothes = pClothes;
    }

    //test method for printing heirarchy
    public string printAllChilds(Transform pTransform, ref string pString) {
        if (pTransform.gameObject.renderer != null)
            pString += pTransform.name + "\n";

        foreach (Transform child in pTransform) {
            printAllChilds(child, ref pString);
        }

        return pString;
    }

    /* this method can be used to get an animtion of a character,
     * even though that character is not the current character
     * the character is not instantiated (as that would cause The player to flicker)
     * the return contains the path to the animation (Resources.load(returnVal[0] + returnVal[1]))
     */
    public string[] getIdlePathToAnimationOfUnusedCharacter(int pTypeOfAnim) {
        // Picks the character that is not current: id 0 (male) gives the female folder and a
        // female idle clip; any other id, including -1, gives the male ones. Random.Range(0,
        // SHOOT_PROJECTILE) is Random.Range(0, 10), so the index is 0..9 modulo the idle count.
        string animationAssetPath = currentCharacterId == 0 ? FemaleCharacter.PATH_TO_FEMALE_FOLDER + "Animations/" : "Player/Male/Animations/";
        string animationAssetName = string.Empty; ;

        if (currentCharacterId == ID_MALE_CHARACTER) {
            animationAssetName = FemaleCharacter.FEMALE_IDLE[UnityEngine.Random.Range(0, SHOOT_PROJECTILE) % FemaleCharacter.FEMALE_IDLE.Length];
        } else {
            animationAssetName = MaleCharacter.MALE_IDLE[UnityEngine.Random.Range(0, SHOOT_PROJECTILE) % MaleCharacter.MALE_IDLE.Length];
        }

        return new string[] {animationAssetPath, animationAssetName};
    }

    /// <summary>
    /// Returns -1 before initCharacterInfo has created _characterInfo, the same value an unknown
    /// name gets.
    /// </summary>
    public int determineGroup(string animName) {
        if (_characterInfo == null)
            return -1;
        else           
            return _characterInfo.determineGroupOfAnim(animName);
    }    

    /// <summary>
    /// Two names that are both unknown compare equal, since each maps to -1.
    /// </summary>
    public bool equalAnimGroup(string animA, string animB) {
        if (_characterInfo == null)
            return false;
        else
            return _characterInfo.determineGroupOfAnim(animA) == _characterInfo.determineGroupOfAnim(animB);
    } 

    /// <summary>
    /// Asks the current character for a clip of the group with its default index, so most groups
    /// come back random. Groups without a case, such as THROW_OBJECT_OFF, yield string.Empty. Needs
    /// _characterInfo, which initCharacterInfo sets.
    /// </summary>
    public string getRandomAnim(int pAnimGroup) {
        switch (pAnimGroup) {
            case RUN:
                return _characterInfo.getRunAnim();
            case IDLE:
                return _characterInfo.getIdleAnim();
            case SHOOT_BEAM:
                return _characterInfo.getShootAnim(true);
            case SHOOT_PROJECTILE:
                return _characterInfo.getShootAnim(false);
            case DIES:
                return _characterInfo.getDiesAnim();
            case TAKE_MINE_OUT:
                return _characterInfo.getTakeMineOutAnim();
            case DROP_MINE:
                return _characterInfo.getDropMineAnim();
            case VICTORY:
                return _characterInfo.getVictoryAnim();
            case GET_HIT:
                return _characterInfo.getGetHitAnim();
            case GET_HIT_MELEE:
                return _characterInfo.getGetHitAnim();
            case CHANGE_WEAPON:
                return _characterInfo.getChangeWeaponAnim ();
            case LOOK_RIGHT:
                return _characterInfo.getLookRightAnim();
            case LOOK_LEFT:
                return _characterInfo.getLookLeftAnim();
            case STEP_RIGHT:
                return _characterInfo.getStepRightAnim();
            case STEP_LEFT:
                return _characterInfo.getStepLeftAnim();
            case BEING_CAUGHT_IN_WEB:
                return _characterInfo.getBeingCaughtInWebAnim();
            default:
                return string.Empty;
        }
    }

    public string getRandomShootFireballAnim (AnimationInfo.Player.ShootAnimationType shootAnimType) {
           return _characterInfo.getShootAnim(false, -1, shootAnimType);
    }

    public string getSpecificThrowObjectOffAnim(AnimationInfo.Player.ThrowObjectOffType throwObjectOffType) {
           return _characterInfo.getThrowObjectOffAnim(throwObjectOffType);
    }

    /// <summary>
    /// Forwards pAnimNumberInArray only for beam, drop mine, victory, get hit and melee hit; the
    /// other groups ignore it and return a random clip, and groups without a case return
    /// string.Empty.
    /// </summary>
    public string getSpecificAnim(int pAnimGroup, int pAnimNumberInArray) {
        switch (pAnimGroup) {
            case RUN:
                return _characterInfo.getRunAnim();
            case IDLE:
                return _characterInfo.getIdleAnim();
            case SHOOT_BEAM:
                return _characterInfo.getShootAnim(true, pAnimNumberInArray);
            case SHOOT_PROJECTILE:
                return _characterInfo.getShootAnim(false);
            case DIES:
                return _characterInfo.getDiesAnim();
            case TAKE_MINE_OUT:
                return _characterInfo.getTakeMineOutAnim();
            case DROP_MINE:
                return _characterInfo.getDropMineAnim(pAnimNumberInArray);
            case VICTORY:
                return _characterInfo.getVictoryAnim(pAnimNumberInArray);
            case GET_HIT:
                return _characterInfo.getGetHitAnim(pAnimNumberInArray);
            case GET_HIT_MELEE:
                return _characterInfo.getGetHitMeleeAnim(pAnimNumberInArray);
            case CHANGE_WEAPON:
                return _characterInfo.getChangeWeaponAnim();
            case LOOK_RIGHT:
                return _characterInfo.getLookRightAnim();
            case LOOK_LEFT:
                return _characterInfo.getLookLeftAnim();
            case STEP_RIGHT:
                return _characterInfo.getStepRightAnim();
            case STEP_LEFT:
                return _characterInfo.getStepLeftAnim();

            default:
                return string.Empty;
        }
    }

    void Awake() {
    }

    /// <summary>
    /// The static look and step arrays are filled before anything reads them, the id is reset and
    /// PlayerRoot is found. The female data is in place before any model exists, so animation
    /// queries work right after this call.
    /// </summary>
    public void initCharacterInfo() {
        FemaleCharacter.initAnim();
        MaleCharacter.initAnim();
        currentCharacterId = -1;
        assignPlayerReferences();
        //initialize with female character as standard
        _characterInfo = new FemaleCharacter();
    }

    public void assignPlayerReferences() {
        _playerParent = Main.GetPlayer();
        _playerRoot = _playerParent.transform.Find("PlayerRoot").gameObject;
    }


    /* handles the resetting of the new character
     * includes assigning new parent, resetting references etc
     */
    public void setCharacter(int characterId, bool pTriggerWarnings = true) {
        GameObject oldPlayer = null;

        switch (characterId) {
            case ID_MALE_CHARACTER:
                oldPlayer = setMale();
                break;
            case ID_FEMALE_CHARACTER:
                oldPlayer = setFemale();
                break;
            default:
                break;
        }

        //this is the horrible access. Just imagine the mess if this doesnt exist
        _playerParent.GetComponent<FxFireLaser>().init();

        _characterInfo.addAnimations(_player);
        _characterInfo.changeReferenceInScripts(_player);
        
        _characterInfo.changeClothes(_clothes, _player, pTriggerWarnings);

        //destrying old player
        if (oldPlayer != null) 
            Destroy(oldPlayer);

        //also horrible access
        _playerParent.GetComponent<FxFireLaser>().initEffectsHooks();
    }

    /// <summary>
    /// Spawns the male prefab 0.52 units below the player parent with its rotation, turns it 180
    /// degrees about the vertical axis and parents it to PlayerRoot. Returns the previous model for
    /// setCharacter to destroy.
    /// </summary>
    GameObject setMale() {
        if (_playerParent == null || _playerRoot == null)
            assignPlayerReferences();

        Vector3 copyVector = (Vector3.up * -0.52f) + _playerParent.transform.position;
        Quaternion copyQuaternion = _playerParent.transform.rotation;

        GameObject oldPlayer = _player;
        _player = (GameObject) GameObjectFactory.InstantiateWithDebug(Resources.Load("Player/Male/Prefabs/swapPart"), copyVector, copyQuaternion);

        _player.transform.Rotate(Vector3.up, 180.0f);

        _player.transform.parent = _playerRoot.transform;

        currentCharacterId = 0;

        _characterInfo = new MaleCharacter();

        return oldPlayer;
    }

    /// <summary>
    /// Rebuilds the chain in place: destroys its current objects, initializes them again and shows
    /// them. Does nothing when no effect was added.
    /// </summary>
    public void createItemEffects() {
        if (_itemEffects != null) {
            _itemEffects.destroy();
            _itemEffects.initEffect();
            _itemEffects.makeVisible(true);
        }
    }

    /// <summary>
    /// Same steps as setMale, using the female prefab path.
    /// </summary>
    GameObject setFemale() {
        if (_playerParent == null || _playerRoot == null)
            assignPlayerReferences();

        Vector3 copyVector = (Vector3.up * -0.52f) + _playerParent.transform.position;
        Quaternion copyQuaternion = _playerParent.transform.rotation;

        GameObject oldPlayer = _player;
        _player = (GameObject) GameObjectFactory.InstantiateWithDebug(Resources.Load(FemaleCharacter.PATH_TO_FEMALE_PREFAB), copyVector, copyQuaternion);

        _player.transform.Rotate(Vector3.up, 180.0f);

        _player.transform.parent = _playerRoot.transform;

        currentCharacterId = ID_FEMALE_CHARACTER;

        _characterInfo = new FemaleCharacter();

        return oldPlayer;
    }

    /// <summary>
    /// Releases the model and the cached references and clears the singleton; the static effects
    /// and clothes are left as they are.
    /// </summary>
    public void Clean() {
        Destroy(_player);
        _player = null;
        _playerRoot = null;
        _playerParent = null;
        instance = null;
    }
}
