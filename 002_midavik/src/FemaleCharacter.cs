/*
 * Supplies the female player character's animation data: static arrays of clip names grouped by
 * action, a loader that registers every listed clip from Resources on the player's Animation
 * component, and getters that pick one clip name per group. MainSwitchController creates it, calls
 * addAnimations and then changeReferenceInScripts on a freshly instantiated model, and afterwards
 * asks it for clip names. Most getters return string.Empty for an empty group and otherwise pick
 * Random.Range(0, 10) modulo the group size. determineGroupOfAnim maps a clip name back to the
 * numeric group ids that MainSwitchController defines.
 */
using UnityEngine;

public class FemaleCharacter : CharacterInterface {

    //the prefab that contains this character
    public const string PATH_TO_FEMALE_PREFAB = "Player/Female/Prefabs/swapPart";

    //the folder that contains this anim
    public const string PATH_TO_FEMALE_FOLDER = "Player/Female/";

    /// <summary>
    /// Each array holds clip names that serve both as Resources file names under
    /// PATH_TO_FEMALE_FOLDER + "Animations/" and as state names in the Animation component, so a
    /// name here must match an asset exactly, spaces included.
    /// </summary>
    public static string[] FEMALE_BEING_CAUGHT_IN_WEB = {
		"player_net"
	};

    //all anims
    public static string[] FEMALE_RUN = {
		"main_female_walk"
	};

    /// <summary>
    /// addAnimations starts FEMALE_IDLE[0] at the end, so this group must keep at least one entry.
    /// Random picks use Random.Range(0, 10) % 4: indices 0 and 1 come up three times in ten, 2 and
    /// 3 twice.
    /// </summary>
    public static string[] FEMALE_IDLE = {
		"Character_Player_Girl_ShopIdle_01",
		"Character_Player_Girl_ShopIdle_02",
		"Character_Player_Girl_ShopIdle_03",
		"Character_Player_Girl_ShopIdle_04"
	};

    /// <summary>
    /// Three entries; getShootAnim indexes this array directly when given a non-negative number, so
    /// callers pass 0, 1 or 2.
    /// </summary>
    public static string[] FEMALE_SHOOT_BEAM = {
		"airshot_hovering_start",
		"airshot_hovering_loop",
		"airshot_hovering_end"
	};

    /// <summary>
    /// Order matters: getThrowObjectOffAnim reads fixed indices 0 to 3 for north, west, east and
    /// south, so the array needs all four in this order.
    /// </summary>
    public static string[] FEMALE_THROW_OBJECT_OFF = {
		"airshot_thrownorth",
		"airshot_throwwest",
		"airshot_throweast",
		"airshot_throwsouth"
	};

    public static string[] FEMALE_DIES = {
		"main_female_fade_away",
		"main_female_fade_away_2"
	};

    /// <summary>
    /// Same names as FEMALE_GET_HIT. determineGroupOfAnim tests this group first, so these names
    /// report group 4, not 7.
    /// </summary>
    public static string[] FEMALE_TAKE_MINE_OUT = {
		"Character_Player_Girl_hit 01",
		"Character_Player_Girl_hit mine 01",
		"Character_Player_Girl_hit walk 01"
	};

    /// <summary>
    /// addAnimations plays these at double speed. getDropMineAnim has no random pick: an index
    /// outside 0..2, including the default -1, yields string.Empty.
    /// </summary>
    public static string[] FEMALE_DROP_MINE = {
		"earthshot_start",
		"earthshot_loop",
		"earthshot_end"
	};

    public static string[] FEMALE_VICTORY = {
		"emoshot_start",
		"emoshot_loop",
		"emoshot_end"
	};

    public static string[] FEMALE_GET_HIT = {
		"Character_Player_Girl_hit 01",
		"Character_Player_Girl_hit mine 01",
		"Character_Player_Girl_hit walk 01"
	};

    public static string[] FEMALE_CHANGE_WEAPON = {
		"main_female_weapon_change1",
		"main_female_weapon_change2",
		"main_female_weapon_change3"
	};

    /// <summary>
    /// One clip each; getShootAnim chooses among these by ShootAnimationType for projectile shots.
    /// </summary>
    public static string[] FEMALE_SHOOT_CRYSTAL = { "crystalshot" };
    public static string[] FEMALE_SHOOT_FIREBALL = { "fireshot" };
    public static string[] FEMALE_SHOOT_WATER = { "watershot" };

    public static string[] FEMALE_GET_HIT_MELEE = {
		"Character_Player_Girl_hit 02",
		"Character_Player_Girl_hit mine 02",
		"Character_Player_Girl_hit walk 02"
	};

    /// <summary>
    /// Null until initAnim runs; the look and step getters and determineGroupOfAnim read them, so
    /// initAnim must be called first. Empty arrays make those getters return string.Empty and never
    /// match a name.
    /// </summary>
    public static string[] PLAYER_LOOK_RIGHT;
    public static string[] PLAYER_LOOK_LEFT;

    public static string[] PLAYER_STEP_RIGHT;
    public static string[] PLAYER_STEP_LEFT;

    /// <summary>
    /// Called from MainSwitchController.initCharacterInfo before any character model is set.
    /// </summary>
    public static void initAnim() {
        PLAYER_LOOK_RIGHT = new string[] {};
        PLAYER_LOOK_LEFT = new string[] {};
        PLAYER_STEP_RIGHT = new string[] {};
        PLAYER_STEP_LEFT = new string[] {};
    }

    /// <summary>
    /// Walks the biped bone chain from the model root down to the right hand, then hangs a beam
    /// spawn point and a mine spawn point there so both follow the hand as it animates. A missing
    /// bone makes Find return null and the next call throw. The beam object goes to the BulletMaker
    /// on the model's parent and, flagged as the player's, to PlayerAnimationControl as its
    /// LightningBolt.
    /// </summary>
    public override void changeReferenceInScripts(GameObject rootPlayer) {
        //get fireBeamSpawnHook
        Transform tSpawnPoint = rootPlayer.transform;
        tSpawnPoint = tSpawnPoint.transform.Find("Bip001")
            .Find("Bip001 Pelvis")
            .Find("Bip001 Spine");
        tSpawnPoint = tSpawnPoint.transform.Find("Bip001 Spine1")
            .Find("Bip001 Spine2");
        tSpawnPoint = tSpawnPoint.transform.Find("Bip001 Spine3");
        tSpawnPoint = tSpawnPoint.transform.Find("Bip001 Neck")
                                 .Find("Bip001 R Clavicle");
        tSpawnPoint = tSpawnPoint.transform.Find("Bip001 R UpperArm");
        tSpawnPoint = tSpawnPoint.transform.Find("Bip001 R Forearm");
        tSpawnPoint = tSpawnPoint.transform.Find("Bip001 R Hand");

        // Spawned at the hand's world position and parented afterwards, so once attached it sits
        // on the hand itself.
        GameObject tSpawnPointBeam = (GameObject) GameObjectFactory.InstantiateWithDebug(Resources.Load("Player/constPlayer/fireBeamSpawnPoint"), tSpawnPoint.transform.position, Quaternion.identity); 
		GameObject tSpawnPointMine = new GameObject();
		tSpawnPointMine.name = "MineSpawnPoint";
		tSpawnPointMine.transform.position = tSpawnPoint.transform.position;

        tSpawnPointBeam.transform.parent = tSpawnPoint.transform;
		tSpawnPointMine.transform.parent = tSpawnPoint.transform;


        //send it to all scripts
        BulletMaker bulletManager = rootPlayer.transform.parent.GetComponent<BulletMaker>();
        bulletManager.reInitFireBeamSpawnPoint(tSpawnPointBeam);       
        tSpawnPointBeam.GetComponent<LightningBolt>().is_player_flag = true;
        PlayerAnimationControl.getInstance().reInitLightningBolt(tSpawnPointBeam.GetComponent<LightningBolt>());
    }

    /* creates a new animation component and puts all animation groups in it
     * can be called several times and will overwrite previous animations
     */
    public override void addAnimations(GameObject rootPlayer) {
        Animation compPlayerAnimation = rootPlayer.GetComponent<Animation>();
        if (compPlayerAnimation == null)
            compPlayerAnimation = rootPlayer.AddComponent<Animation>();
        if (compPlayerAnimation == null)
            compPlayerAnimation = rootPlayer.AddComponent<Animation>();

        foreach (string tCurAnimName in FEMALE_RUN) {
            compPlayerAnimation.AddClip((AnimationClip) Resources.Load(PATH_TO_FEMALE_FOLDER + "Animations/" + tCurAnimName), tCurAnimName);
        }

        foreach (string tCurAnimName in FEMALE_VICTORY) {
            compPlayerAnimation.AddClip((AnimationClip) Resources.Load(PATH_TO_FEMALE_FOLDER + "Animations/" + tCurAnimName), tCurAnimName);
        }

        foreach (string tCurAnimName in FEMALE_IDLE) {
            compPlayerAnimation.AddClip((AnimationClip) Resources.Load(PATH_TO_FEMALE_FOLDER + "Animations/" + tCurAnimName), tCurAnimName);
        }

        foreach (string tCurAnimName in FEMALE_DIES) {
            compPlayerAnimation.AddClip((AnimationClip) Resources.Load(PATH_TO_FEMALE_FOLDER + "Animations/" + tCurAnimName), tCurAnimName);
        }

        foreach (string tCurAnimName in FEMALE_TAKE_MINE_OUT) {
            compPlayerAnimation.AddClip((AnimationClip) Resources.Load(PATH_TO_FEMALE_FOLDER + "Animations/" + tCurAnimName), tCurAnimName);
        }

        foreach (string tCurAnimName in FEMALE_SHOOT_BEAM) {
            compPlayerAnimation.AddClip((AnimationClip) Resources.Load(PATH_TO_FEMALE_FOLDER + "Animations/" + tCurAnimName), tCurAnimName);
        }

        foreach (string tCurAnimName in FEMALE_DROP_MINE) {
            compPlayerAnimation.AddClip((AnimationClip) Resources.Load(PATH_TO_FEMALE_FOLDER + "Animations/" + tCurAnimName), tCurAnimName);
            // Indexing the Animation by name works only after AddClip has created that state, so
            // the speed is set inside the loop right after each add.
            compPlayerAnimation[tCurAnimName].speed = 2.0f;
        }

        foreach (string tCurAnimName in FEMALE_GET_HIT) {
            compPlayerAnimation.AddClip((AnimationClip) Resources.Load(PATH_TO_FEMALE_FOLDER + "Animations/" + tCurAnimName), tCurAnimName);
        }   
        
        foreach (string tCurAnimName in FEMALE_SHOOT_FIREBALL) {
            compPlayerAnimation.AddClip((AnimationClip) Resources.Load(PATH_TO_FEMALE_FOLDER + "Animations/" + tCurAnimName), tCurAnimName);
        }
         
        foreach (string tCurAnimName in FEMALE_SHOOT_CRYSTAL) {
            compPlayerAnimation.AddClip((AnimationClip) Resources.Load(PATH_TO_FEMALE_FOLDER + "Animations/" + tCurAnimName), tCurAnimName);
        }
         
        foreach (string tCurAnimName in FEMALE_SHOOT_WATER) {
            compPlayerAnimation.AddClip((AnimationClip) Resources.Load(PATH_TO_FEMALE_FOLDER + "Animations/" + tCurAnimName), tCurAnimName);
        }         

        foreach (string tCurAnimName in FEMALE_GET_HIT_MELEE) {
            compPlayerAnimation.AddClip((AnimationClip) Resources.Load(PATH_TO_FEMALE_FOLDER + "Animations/" + tCurAnimName), tCurAnimName);
        }
         
        foreach (string tCurAnimName in FEMALE_THROW_OBJECT_OFF) {
            compPlayerAnimation.AddClip((AnimationClip) Resources.Load(PATH_TO_FEMALE_FOLDER + "Animations/" + tCurAnimName), tCurAnimName);
        }      

        foreach (string tCurAnimName in FEMALE_BEING_CAUGHT_IN_WEB) {
            compPlayerAnimation.AddClip((AnimationClip) Resources.Load(PATH_TO_FEMALE_FOLDER + "Animations/" + tCurAnimName), tCurAnimName);
        }   

        // THRUST is not one of this class's arrays, so the file name "thrust" and the state name
        // it is stored under can differ.
        compPlayerAnimation.AddClip((AnimationClip) Resources.Load(PATH_TO_FEMALE_FOLDER + "Animations/thrust"), THRUST);  
        
        if (FEMALE_CHANGE_WEAPON.Length > 0)
            foreach (string tCurAnimName in FEMALE_CHANGE_WEAPON) {
                compPlayerAnimation.AddClip((AnimationClip) Resources.Load(PATH_TO_FEMALE_FOLDER + "Animations/" + tCurAnimName), tCurAnimName);
            }

        //send it to all scripts
        PlayerAnimationControl.getInstance().reInitPlayerAnimationControl(compPlayerAnimation);
        compPlayerAnimation.Play(FEMALE_IDLE[0]);
    }

    /// <summary>
    /// A valid index selects that clip directly; any other value, including the default -1 and
    /// numbers past the end, falls back to a random pick.
    /// </summary>
    public override string getGetHitMeleeAnim(int pNr = -1) {
        if (FEMALE_GET_HIT_MELEE.Length == 0)
            return string.Empty;
        else if (pNr < 0 || pNr >= FEMALE_GET_HIT_MELEE.Length)
            return FEMALE_GET_HIT_MELEE[Random.Range(0, 10) % FEMALE_GET_HIT_MELEE.Length];
        else
            return FEMALE_GET_HIT_MELEE[pNr];
    }

    public override string getRunAnim() {
        if (FEMALE_RUN.Length == 0)
            return string.Empty;
        else
            return FEMALE_RUN[Random.Range(0, 10) % FEMALE_RUN.Length];
    }


    public override string getBeingCaughtInWebAnim() {
        if (FEMALE_BEING_CAUGHT_IN_WEB.Length == 0)
            return string.Empty;
        else
            return FEMALE_BEING_CAUGHT_IN_WEB[Random.Range(0, 10) % FEMALE_BEING_CAUGHT_IN_WEB.Length];
    }

    public override string getIdleAnim() {
        if (FEMALE_IDLE.Length == 0)
            return string.Empty;
        else
            return FEMALE_IDLE[Random.Range(0, 10) % FEMALE_IDLE.Length];
    }

    /// <summary>
    /// The emptiness test looks at the beam group only, so it also gates projectile clips. For a
    /// beam, pAnimNr below zero picks at random (Random.Range gives 7, 7 % 3 = 1, the loop clip)
    /// and otherwise indexes the array unchecked. For a projectile, shootAnimType chooses the
    /// crystal, fire or water group, and any other type falls back to fire.
    /// </summary>
    public override string getShootAnim(bool isBeam, int pAnimNr = -1, AnimationInfo.Player.ShootAnimationType shootAnimType = AnimationInfo.Player.ShootAnimationType.SHOOT_FIRE) {
        if (FEMALE_SHOOT_BEAM.Length == 0)
            return string.Empty;
        else {
            //GET DEFAULT ANIMATION
            if (isBeam == true) {
                if (pAnimNr < 0)
                    return FEMALE_SHOOT_BEAM[Random.Range(0, 10) % FEMALE_SHOOT_BEAM.Length];
                else
                    return FEMALE_SHOOT_BEAM[pAnimNr];
            //GET PROJECTILE ANIMATION (SHUOTHING BULLET)
            } else {
                switch (shootAnimType)
                {
                    case AnimationInfo.Player.ShootAnimationType.SHOOT_CRYSTAL:
                            return FEMALE_SHOOT_CRYSTAL[Random.Range(0, 10) % FEMALE_SHOOT_CRYSTAL.Length];
                    case AnimationInfo.Player.ShootAnimationType.SHOOT_FIRE:
                            return FEMALE_SHOOT_FIREBALL[Random.Range(0, 10) % FEMALE_SHOOT_FIREBALL.Length];
                    case AnimationInfo.Player.ShootAnimationType.SHOOT_WATER:
                            return FEMALE_SHOOT_WATER[Random.Range(0, 10) % FEMALE_SHOOT_WATER.Length];
                    default:
                            return FEMALE_SHOOT_FIREBALL[Random.Range(0, 10) % FEMALE_SHOOT_FIREBALL.Length];
                }
 

            }
        }
    }

    /// <summary>
    /// Maps each direction to a fixed slot; a type outside the four cases leaves string.Empty.
    /// </summary>
    public override string getThrowObjectOffAnim(AnimationInfo.Player.ThrowObjectOffType throwObjectOffType = AnimationInfo.Player.ThrowObjectOffType.THROW_NORTH) {
            string returnVal = string.Empty;
            if (FEMALE_THROW_OBJECT_OFF.Length == 0)
                return returnVal;

            switch (throwObjectOffType) {
                case AnimationInfo.Player.ThrowObjectOffType.THROW_NORTH:
                    returnVal = FEMALE_THROW_OBJECT_OFF[0];
                    break;
                case AnimationInfo.Player.ThrowObjectOffType.THROW_WEST:
                    returnVal = FEMALE_THROW_OBJECT_OFF[1];
                    break;
                case AnimationInfo.Player.ThrowObjectOffType.THROW_EAST:
                    returnVal = FEMALE_THROW_OBJECT_OFF[2];
                    break;
                case AnimationInfo.Player.ThrowObjectOffType.THROW_SOUTH:
                    returnVal = FEMALE_THROW_OBJECT_OFF[3];
                    break;
                default:
                break;
            }

            return returnVal;
    }

    public override string getDiesAnim() {
        if (FEMALE_DIES.Length == 0)
            return string.Empty;
        else
            return FEMALE_DIES[Random.Range(0, 10) % FEMALE_DIES.Length];
    }

    public override string getTakeMineOutAnim() {
        if (FEMALE_TAKE_MINE_OUT.Length == 0)
            return string.Empty;
        else
            return FEMALE_TAKE_MINE_OUT[Random.Range(0, 10) % FEMALE_TAKE_MINE_OUT.Length];
    }

    /// <summary>
    /// The caller selects the phase (start, loop, end) by index.
    /// </summary>
    public override string getDropMineAnim(int pNr = -1) {
        if (FEMALE_DROP_MINE.Length == 0)
            return string.Empty;
        else if (pNr < 0 || pNr >= FEMALE_DROP_MINE.Length) //return higly wrong animation so we notice it easily 
            return string.Empty;
        else
            return FEMALE_DROP_MINE[pNr];
    }

    /// <summary>
    /// As in getGetHitMeleeAnim: a valid index wins, anything else is random.
    /// </summary>
    public override string getVictoryAnim(int pNr = -1) {
        if (FEMALE_VICTORY.Length == 0)
            return string.Empty;
        else if (pNr < 0 || pNr >= FEMALE_VICTORY.Length)
            return FEMALE_VICTORY[Random.Range(0, 10) % FEMALE_VICTORY.Length];
        else
            return FEMALE_VICTORY[pNr];
    }

    /// <summary>
    /// Checks the index before emptiness; an empty group with any index gives string.Empty.
    /// </summary>
    public override string getGetHitAnim(int pNr = -1) {
        if (pNr >= 0 && pNr < FEMALE_GET_HIT.Length)
            return FEMALE_GET_HIT[pNr];
        else
            return (FEMALE_GET_HIT.Length == 0) ? string.Empty : FEMALE_GET_HIT[Random.Range(0, 10) % FEMALE_GET_HIT.Length];
    }

    public override string getChangeWeaponAnim() {
        if (FEMALE_CHANGE_WEAPON.Length == 0)
            return string.Empty;
        else
            return FEMALE_CHANGE_WEAPON[Random.Range(0, 10) % FEMALE_CHANGE_WEAPON.Length];
    }

    /// <summary>
    /// Returns string.Empty as long as the arrays set by initAnim stay empty.
    /// </summary>
    public override string getLookRightAnim() {
        if (PLAYER_LOOK_RIGHT.Length == 0)
            return string.Empty;
        else
            return PLAYER_LOOK_RIGHT[Random.Range(0, 10) % PLAYER_LOOK_RIGHT.Length];
    }

    public override string getLookLeftAnim() {
        if (PLAYER_LOOK_LEFT.Length == 0)
            return string.Empty;
        else
            return PLAYER_LOOK_LEFT[Random.Range(0, 10) % PLAYER_LOOK_LEFT.Length];
    }

    public override string getStepRightAnim() {
        if (PLAYER_STEP_RIGHT.Length == 0)
            return string.Empty;
        else
            return PLAYER_STEP_RIGHT[Random.Range(0, 10) % PLAYER_STEP_RIGHT.Length];
    }

    public override string getStepLeftAnim() {
        if (PLAYER_STEP_LEFT.Length == 0)
            return string.Empty;
        else
            return PLAYER_STEP_LEFT[Random.Range(0, 10) % PLAYER_STEP_LEFT.Length];
    }

    /// <summary>
    /// Tests the groups in this order and returns the first match, using the same numbers as
    /// MainSwitchController's group constants. Groups 9, 10, 15 and 16 and the thrust clip are not
    /// looked up here, so those names return -1, as do unknown names.
    /// </summary>
    public override int determineGroupOfAnim(string animName) {
        if (System.Array.IndexOf(FEMALE_RUN, animName) != -1)
            return 0;
        else if (System.Array.IndexOf(FEMALE_IDLE, animName) != -1)
            return 1;
        else if (System.Array.IndexOf(FEMALE_SHOOT_BEAM, animName) != -1)
            return 2;
        else if (System.Array.IndexOf(FEMALE_DIES, animName) != -1)
            return 3;
        else if (System.Array.IndexOf(FEMALE_TAKE_MINE_OUT, animName) != -1)
            return 4;
        else if (System.Array.IndexOf(FEMALE_DROP_MINE, animName) != -1)
            return 5;
        else if (System.Array.IndexOf(FEMALE_VICTORY, animName) != -1)
            return 6;
        else if (System.Array.IndexOf(FEMALE_GET_HIT, animName) != -1)
            return 7;
        else if (System.Array.IndexOf(FEMALE_CHANGE_WEAPON, animName) != -1)
            return 8;
        else if (System.Array.IndexOf(PLAYER_LOOK_RIGHT, animName) != -1)
            return 11;
        else if (System.Array.IndexOf(PLAYER_LOOK_LEFT, animName) != -1)
            return 12;
        else if (System.Array.IndexOf(PLAYER_STEP_RIGHT, animName) != -1)
            return 13;
        else if (System.Array.IndexOf(PLAYER_STEP_LEFT, animName) != -1)
            return 14;
        else
            return -1;
    }

}
