/*
 * Describes the male player character: the animation clip names for each action, how those clips
 * are loaded onto the model, and how spawn points are rewired after the model is swapped.
 * addAnimations loads every listed clip under its own name. It then gives the Animation component
 * to PlayerAnimationControl and starts idle. The get…Anim methods return a clip name from a group,
 * either chosen by index or picked at random, and they return an empty string when the group is
 * empty. determineGroupOfAnim maps a clip name back to a numeric group. initAnim must run before
 * the look and step getters or determineGroupOfAnim are used, because those arrays start out null.
 */
using UnityEngine;

public class MaleCharacter : CharacterInterface {
	
	public const string PATH_TO_MALE_PREFAB = "Player/Male/Prefabs/swapPart";
	public const string PATH_TO_MALE_FOLDER = "Player/Male/";
	public const string PATH_TO_FEMALE_FOLDER = "Player/Female/";
	
	/// <summary>
	/// Each entry is a clip asset name under Player/Male/Animations, and it also serves as the
	/// clip's name in the Animation component.
	/// </summary>
	public static string[] MALE_BEING_CAUGHT_IN_WEB = { "player_net" };
    public static string[] MALE_RUN = { "Character_Player_Boy_walk" };
    public static string[] MALE_IDLE = { "Character_Player_Male_ShopIdle_01",
                                         "Character_Player_Male_ShopIdle_02",
                                         "Character_Player_Male_ShopIdle_03",
                                         "Character_Player_Male_ShopIdle_04"};
    public static string[] MALE_DIES = { "Character_Player_Boy_fade_away",
                                         "Character_Player_Boy_fade_away_2"};
    public static string[] MALE_TAKE_MINE_OUT = { "Character_Player_Male_shoot 04 mine_0start", 
                                                  "Character_Player_Male_shoot 04 mine_1loop", 
                                                  "Character_Player_Male_shoot 04 mine_2end"};
    public static string[] MALE_DROP_MINE = { "earthshot_start", 
                                              "earthshot_loop", 
                                              "earthshot_end"};
    public static string[] MALE_VICTORY = { "emoshot_start", 
                                            "emoshot_loop", 
                                            "emoshot_end"};
	public static string[] MALE_CHANGE_WEAPON = { "Character_Player_Boy_weapon_change1",
													"Character_Player_Boy_weapon_change2",
													"Character_Player_Boy_weapon_change3"};
	public static string[] MALE_SHOOT_BEAM = { "airshot_hovering_start",
											   "airshot_hovering_loop",
											   "airshot_hovering_end"};
	public static string[] MALE_THROW_OBJECT_OFF = { "airshot_thrownorth",
												     "airshot_throwwest",
												     "airshot_throweast",
													 "airshot_throwsouth"};
	public static string[] MALE_GET_HIT = { "Character_Player_Male_hit 01",
											"Character_Player_Male_hit mine 01",
											"Character_Player_Male_hit walk 01"};
	public static string[] MALE_SHOOT_CRYSTAL = { "crystalshot" };
	public static string[] MALE_SHOOT_FIREBALL = { "fireshot" };
	public static string[] MALE_SHOOT_WATER = { "watershot" };
	public static string[] MALE_GET_HIT_MELEE = { "Character_Player_Male_hit 02",
												  "Character_Player_Male_hit mine 02",
												  "Character_Player_Male_hit walk 02"};
	/// <summary>
	/// These four arrays stay null until initAnim assigns them; initAnim sets them to empty, so
	/// their getters return an empty string.
	/// </summary>
	public static string[] PLAYER_LOOK_RIGHT;
	public static string[] PLAYER_LOOK_LEFT;
	public static string[] PLAYER_STEP_RIGHT;
	public static string[] PLAYER_STEP_LEFT;
	
	public static void initAnim() {
		PLAYER_LOOK_RIGHT = new string[] {};
		PLAYER_LOOK_LEFT = new string[] {};
		PLAYER_STEP_RIGHT = new string[] {};
		PLAYER_STEP_LEFT = new string[] {};
	}
	
	/// <summary>
	/// Called after the model swap so that the bullet and lightning systems use spawn points on the
	/// new model's right hand.
	/// </summary>
	public override void changeReferenceInScripts(GameObject rootPlayer) {
		Transform fireBeamSpawnPoint = rootPlayer.transform;
		fireBeamSpawnPoint = fireBeamSpawnPoint.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Spine3/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand");
		GameObject mineSpawnPointRightHand = new GameObject("MineSpawnPoint");
		// The world position is set before parenting; in Unity, assigning a parent keeps the world
		// position, so the point sits on the hand.
		mineSpawnPointRightHand.transform.position = fireBeamSpawnPoint.transform.position;
		mineSpawnPointRightHand.transform.parent = fireBeamSpawnPoint.transform;
		GameObject fireBeamObject = (GameObject) GameObjectFactory.InstantiateWithDebug(Resources.Load("Player/constPlayer/fireBeamSpawnPoint"), fireBeamSpawnPoint.transform.position, Quaternion.identity); 
		fireBeamObject.transform.parent = fireBeamSpawnPoint.transform;

		// overwrite the reference
		BulletMaker bulletMaker = rootPlayer.transform.parent.GetComponent<BulletMaker>();		
		bulletMaker.reInitFireBeamSpawnPoint(fireBeamObject);
		
		// The bolt is marked as the player's and then handed to PlayerAnimationControl, which
		// replaces its previous reference.
		fireBeamObject.GetComponent<LightningBolt>().is_player_flag = true;
		PlayerAnimationControl.getInstance().reInitLightningBolt(fireBeamObject.GetComponent<LightningBolt>());
	}
	
	public override void addAnimations(GameObject rootPlayer) {
		Animation animation = rootPlayer.GetComponent<Animation>();	
		// Reuses an existing Animation component and adds one only when none is present.
		if (animation == null) {
			animation = rootPlayer.AddComponent<Animation>();
		} 
				
		foreach(string anim in MALE_DROP_MINE) {
			animation.AddClip(Resources.Load("Player/Male/Animations/" + anim) as AnimationClip, anim);
			// Drop-mine clips play at twice normal speed, and this is the only group whose speed
			// is changed here.
			animation[anim].speed = 2;
		}
		
		foreach(string anim in MALE_DIES) {
			animation.AddClip(Resources.Load("Player/Male/Animations/" + anim) as AnimationClip, anim);
		}
		
		foreach(string anim in MALE_TAKE_MINE_OUT) {
			animation.AddClip(Resources.Load("Player/Male/Animations/" + anim) as AnimationClip, anim);
		}
		
		foreach(string anim in MALE_IDLE) {
			animation.AddClip(Resources.Load("Player/Male/Animations/" + anim) as AnimationClip, anim);
		}
		
		foreach(string anim in MALE_SHOOT_BEAM) {
			animation.AddClip(Resources.Load("Player/Male/Animations/" + anim) as AnimationClip, anim);
		}
	
		foreach(string anim in MALE_VICTORY) {
			animation.AddClip(Resources.Load("Player/Male/Animations/" + anim) as AnimationClip, anim);
		}
		
		foreach(string anim in MALE_RUN) {
			animation.AddClip(Resources.Load("Player/Male/Animations/" + anim) as AnimationClip, anim);
		}
		
		foreach(string anim in MALE_GET_HIT) {
			animation.AddClip(Resources.Load("Player/Male/Animations/" + anim) as AnimationClip, anim);
		}
		
		foreach(string anim in MALE_CHANGE_WEAPON) {
			animation.AddClip(Resources.Load("Player/Male/Animations/" + anim) as AnimationClip, anim);
		}
		
		foreach (string anim in MALE_GET_HIT_MELEE) {
			animation.AddClip(Resources.Load("Player/Male/Animations/" + anim) as AnimationClip, anim);
		}
		
		foreach (string anim in MALE_SHOOT_FIREBALL) {
			animation.AddClip(Resources.Load("Player/Male/Animations/" + anim) as AnimationClip, anim);
		}
		
		foreach (string anim in MALE_SHOOT_CRYSTAL) {
			animation.AddClip(Resources.Load("Player/Male/Animations/" + anim) as AnimationClip, anim);
		}
		
		foreach(string anim in MALE_SHOOT_WATER) {
			animation.AddClip(Resources.Load("Player/Male/Animations/" + anim) as AnimationClip, anim);
		}
		
		foreach(string anim in MALE_THROW_OBJECT_OFF) {
			animation.AddClip(Resources.Load("Player/Male/Animations/" + anim) as AnimationClip, anim);
		}
		
		foreach(string anim in MALE_BEING_CAUGHT_IN_WEB) {
			animation.AddClip(Resources.Load("Player/Male/Animations/" + anim) as AnimationClip, anim);
		}
		animation.AddClip(Resources.Load("Player/Male/Animations/thrust") as AnimationClip, THRUST);
		
		// This runs after every clip is added, so the control receives a component that already
		// holds the full set.
		PlayerAnimationControl.getInstance().reInitPlayerAnimationControl(animation);		
	
		animation.Play(MALE_IDLE[0]);
	}
	
	public override string getBeingCaughtInWebAnim() {
		if (MALE_BEING_CAUGHT_IN_WEB.Length == 0) {
			return string.Empty;
		}
		// Random.Range(0, 10) with ints yields 0..9. With one entry the result is always index 0.
		return MALE_BEING_CAUGHT_IN_WEB[Random.Range(0, 10) % MALE_BEING_CAUGHT_IN_WEB.Length];
	}
	
	public override string getGetHitMeleeAnim(int pNr = -1) {
		if (MALE_GET_HIT_MELEE.Length == 0) {
			return string.Empty;
		}
		if (pNr < 0 || MALE_GET_HIT_MELEE.Length <= pNr) { 
			// An index outside 0..Length-1, including the default -1, falls back to a random clip.
			return MALE_GET_HIT_MELEE[Random.Range(0, 10) % MALE_GET_HIT_MELEE.Length];
		} else {
			return MALE_GET_HIT_MELEE[pNr];
		}
	}
	
    public override string getRunAnim() {
		if (MALE_RUN.Length == 0) {
			return string.Empty;
		}
        return MALE_RUN[Random.Range(0,10) % MALE_RUN.Length];
    }

    public override string getIdleAnim() {
		if (MALE_IDLE.Length == 0) {
			return string.Empty;
		}
        // With 4 idle clips, values 0..9 modulo 4 give indices 0 and 1 three times each, and
        // indices 2 and 3 twice each.
        return MALE_IDLE[Random.Range(0,10) % MALE_IDLE.Length];
    }

    public override string getShootAnim(bool isBeam, int pAnimNr = -1, AnimationInfo.Player.ShootAnimationType shootAnimType = default(AnimationInfo.Player.ShootAnimationType)) {
		// Only the beam list is checked. If it is empty, the result is an empty string even for
		// non-beam shots.
		if (MALE_SHOOT_BEAM.Length == 0) {
			return string.Empty;
		}
        if (isBeam) {
			if (pAnimNr < 0) {
				return MALE_SHOOT_BEAM[Random.Range(0, 10) % MALE_SHOOT_BEAM.Length];
			} else {
				// A non-negative index is used as given, so the caller must keep it within 0..2.
				return MALE_SHOOT_BEAM[pAnimNr];
			}
        } else {
			// Non-beam shots pick the group by projectile type, and any type not listed uses the
			// fireball clip.
			switch (shootAnimType) {
			case AnimationInfo.Player.ShootAnimationType.SHOOT_CRYSTAL:
				return MALE_SHOOT_CRYSTAL[Random.Range(0, 10) % MALE_SHOOT_CRYSTAL.Length];
			case AnimationInfo.Player.ShootAnimationType.SHOOT_FIRE:
				return MALE_SHOOT_FIREBALL[Random.Range(0, 10) % MALE_SHOOT_FIREBALL.Length];
			case AnimationInfo.Player.ShootAnimationType.SHOOT_WATER:
				return MALE_SHOOT_WATER[Random.Range(0, 10) % MALE_SHOOT_WATER.Length];
			default:
				return MALE_SHOOT_FIREBALL[Random.Range(0, 10) % MALE_SHOOT_FIREBALL.Length];
			}
		}
    }

    public override string getThrowObjectOffAnim(AnimationInfo.Player.ThrowObjectOffType throwObjectOffType = default(AnimationInfo.Player.ThrowObjectOffType)) {
		string outString = string.Empty;
		if (MALE_THROW_OBJECT_OFF.Length == 0) {
			return outString;
		}
		// Each direction maps to the array's order: north 0, west 1, east 2, south 3. Any other
		// value returns an empty string.
		switch (throwObjectOffType) {
		case AnimationInfo.Player.ThrowObjectOffType.THROW_NORTH:
			outString = MALE_THROW_OBJECT_OFF[0];
			break;
		case AnimationInfo.Player.ThrowObjectOffType.THROW_WEST:
			outString = MALE_THROW_OBJECT_OFF[1];
			break;
		case AnimationInfo.Player.ThrowObjectOffType.THROW_EAST:
			outString = MALE_THROW_OBJECT_OFF[2];
			break;
		case AnimationInfo.Player.ThrowObjectOffType.THROW_SOUTH:
			outString = MALE_THROW_OBJECT_OFF[3];
			break;
		}
		return outString;
    }

    public override string getDiesAnim() {
		if (MALE_DIES.Length == 0) {
			return string.Empty;
		}
        return MALE_DIES[Random.Range(0,10) % MALE_DIES.Length];
    }

    public override string getTakeMineOutAnim() {
		if (MALE_TAKE_MINE_OUT.Length == 0) {
			return string.Empty;
		}
        return MALE_TAKE_MINE_OUT[Random.Range(0,10) % MALE_TAKE_MINE_OUT.Length];
    }

    public override string getDropMineAnim(int pNr = -1) {
		if (MALE_DROP_MINE.Length == 0) {
			return string.Empty;
		}
		// There is no random fallback here: the default -1 returns an empty string, so callers
		// pass 0, 1 or 2 to pick a stage by array order.
		if (pNr < 0 || pNr >= MALE_DROP_MINE.Length) {
			return string.Empty;
		}
        return MALE_DROP_MINE[pNr];
    }

    public override string getVictoryAnim(int pNr = -1) {
		if (MALE_VICTORY.Length == 0) {
			return string.Empty;
		}
		if (pNr < 0 || pNr >= MALE_VICTORY.Length) {
        	// For example, with pNr = 5 and 3 victory clips, a random value of 7 gives 7 % 3 = 1,
        	// which is the second clip.
        	return MALE_VICTORY[Random.Range(0,10) % MALE_VICTORY.Length];
		} else {
			return MALE_VICTORY[pNr];
		}
    }

    public override string getGetHitAnim(int pNr = -1) {
		// A valid index returns that clip directly. Otherwise a random clip is chosen, and the
		// result is empty only when the array has no entries.
		if (pNr < 0 || MALE_GET_HIT.Length <= pNr) {
	        if(MALE_GET_HIT.Length != 0) {
	        	return MALE_GET_HIT[Random.Range(0,10) % MALE_GET_HIT.Length];
	        }
		} else {
			return MALE_GET_HIT[pNr];
		}
		return string.Empty;
    }
	
	public override string getChangeWeaponAnim () {
		if (MALE_CHANGE_WEAPON.Length == 0) {
			return string.Empty;
		}
		return MALE_CHANGE_WEAPON[Random.Range(0,10) % MALE_CHANGE_WEAPON.Length];
	}
	
	public override string getLookRightAnim () {
		if (PLAYER_LOOK_RIGHT.Length == 0) {
			return string.Empty;
		}
		return PLAYER_LOOK_RIGHT[Random.Range(0,10) % PLAYER_LOOK_RIGHT.Length];
	}

	public override string getLookLeftAnim () {
		if (PLAYER_LOOK_LEFT.Length == 0) {
			return string.Empty;
		}
		return PLAYER_LOOK_LEFT[Random.Range(0,10) % PLAYER_LOOK_LEFT.Length];
	}

	public override string getStepRightAnim () {
		if (PLAYER_STEP_RIGHT.Length == 0) {
			return string.Empty;
		}
		return PLAYER_STEP_RIGHT[Random.Range(0,10) % PLAYER_STEP_RIGHT.Length];
	}

	public override string getStepLeftAnim () {
		if (PLAYER_STEP_LEFT.Length == 0) {
			return string.Empty;
		}
		return PLAYER_STEP_LEFT[Random.Range(0,10) % PLAYER_STEP_LEFT.Length];
	}
	
	/// <summary>
	/// Groups are checked in this order, so a name listed in two arrays gets the first match.
	/// Values 9 and 10 are never returned.
	/// </summary>
	public override int determineGroupOfAnim(string animName) {
		if (System.Array.IndexOf(MALE_RUN, animName) != -1) {
			return 0;
		}
		else if (System.Array.IndexOf(MALE_IDLE, animName) != -1) {
			return 1;
		}
		else if (System.Array.IndexOf(MALE_SHOOT_BEAM, animName) != -1) {
			return 2;
		}
		else if (System.Array.IndexOf(MALE_DIES, animName) != -1) {
			return 3;
		}
		else if (System.Array.IndexOf(MALE_TAKE_MINE_OUT, animName) != -1) {
			return 4;
		}
		else if (System.Array.IndexOf(MALE_DROP_MINE, animName) != -1) {
			return 5;
		}
		else if (System.Array.IndexOf(MALE_VICTORY, animName) != -1) {
			return 6;
		}
		else if (System.Array.IndexOf(MALE_GET_HIT, animName) != -1) {
			return 7;
		}
		else if (System.Array.IndexOf(MALE_CHANGE_WEAPON, animName) != -1) {
			return 8;
		}
		else if (System.Array.IndexOf(PLAYER_LOOK_RIGHT, animName) != -1) {
			return 11;
		}
		else if (System.Array.IndexOf(PLAYER_LOOK_LEFT, animName) != -1) {
			return 12;
		}
		else if (System.Array.IndexOf(PLAYER_STEP_RIGHT, animName) != -1) {
			return 13;
		}
		else if (System.Array.IndexOf(PLAYER_STEP_LEFT, animName) != -1) {
			return 14;
		}
		// Names from the web, melee-hit, crystal, fire, water and throw groups, along with the
		// thrust clip, match no checked array and return -1.
		return -1;
	}
}
