/*
 * Plays a scripted cutscene: the player character fires at a boss, the boss walks up and strikes,
 * the player dies, and then the scenario moves to its next action. onPrepareBeforeScenario spawns
 * the boss, two escorts and the player model, strips their scripts and loads the player's clips.
 * onActionOpen then locks input and the camera and starts a one-second timer. From there each step
 * starts the next, mostly through FTimer and collision callbacks, until onCompleteActions calls
 * onActionClose. Every step reads the fields filled during preparation, so preparation must run
 * before the action opens.
 */
using UnityEngine;
public class Action_tutorial3_4 : IScenarioAction
{
	private delegate void GUI_Func();
	/// <summary>
	/// Holds the per-frame GUI drawing step; onActionTopGUI calls it only while it is set.
	/// </summary>
	private GUI_Func _guiFunc;
	
	private GameObject _hybridBoss;
	private GameObject[] _hybridBoosTeam;
	private GameObject _mainCharacter;
	private iTween[] _tweenArray;
	private Animation _hybrydBossAnimTransform;
	private Animation[] _hybridBoosTeamAnimTransform;
	/// <summary>
	/// Three clip names indexed by PLAYER_IDLE, PLAYER_SHOT and PLAYER_DIES, chosen in
	/// onPrepareBeforeScenario and also used as the names the clips are registered under.
	/// </summary>
	private string[] _animationPlayerPath;
	/// <summary>
	/// A character id of 1 selects the male clip lists; any other value selects the female ones.
	/// </summary>
	private int _playerType;
	private GUIDisplayTextInOrder _guiText00;
	private GUIDisplayTextInOrder _guiText01;
	private GUIDisplayTextInOrder _guiText02;
	
	public Action_tutorial3_4(IScenerio pScenerio) : base(pScenerio)
	{
	}
	// OVERRIDES
	public override void onActionOpen ()
	{ 
		// Mouse clicks, enemy calls and camera movement stay off for the whole cutscene;
		// Action_tutorial3_5 and Action_tutorial3_6 switch them back on.
		FCameraTool.lockMouseClick(true);
		AsyncEnemyCallsController.getInstance().enabled = false;
		CameraSelection.getMainCameraRoot().gameObject.GetComponent<CameraMovement>().enabled = false;
		// Only x and z are set; the camera root keeps its current height.
		CameraSelection.getMainCameraRoot().transform.position = (new Vector3(71.7f, CameraSelection.getMainCameraRoot().transform.position.y, 38.4f));
		
		_guiText00 = new GUIDisplayTextInOrder("Surrender yourself relic. Your doings here are over.");
		_guiText00.avatarTexture =null;
		_guiFunc = null;
		
		// After one second the first step, onCompleteGroupHybridMoveToPlayer, runs.
		FTimer.createTimer(1.0f).addEventListener("e_timer_complete", onCompleteGroupHybridMoveToPlayer);
	}
	
	public override void onActionClose ()
	{  
		// Reached from onCompleteActions at the end of the chain and hands control to the
		// scenario's next action.
		_scenerio.nextAction();
	}
	
	public override void onActionTop ()
	{
		
	}
	public override void onActionTopGUI ()
	{ 
		if(_guiFunc == null) return;
		_guiFunc();
	}
	public override void onActionDestroy()
	{
		destroyObjects();
	}
	
	
	private void playSound(GameObject pObjectWithAudoSource,AudioClip pAudioClip)
	{ 
		pObjectWithAudoSource.audio.clip = pAudioClip;
		pObjectWithAudoSource.audio.loop = false;
		pObjectWithAudoSource.audio.Play();
		// Volume and maxDistance are scaled after every call, so repeated calls on one source
		// compound: two calls leave 0.7 × 0.7 = 0.49 of the original.
		pObjectWithAudoSource.audio.volume *= 0.7f;
		pObjectWithAudoSource.audio.maxDistance *=0.7f;
	}
	private void destroyObjects()
	{
		Object.Destroy(_hybridBoss);
		Object.Destroy(_hybridBoosTeam[0]);
		Object.Destroy(_hybridBoosTeam[1]);
		Object.Destroy(_mainCharacter);
	}
	
	/// <summary>
	/// Indexes into _animationPlayerPath.
	/// </summary>
	private const int PLAYER_IDLE = 0;
	private const int PLAYER_SHOT = 1;
	private const int PLAYER_DIES = 2;
	private void onCompleteGroupHybridMoveToPlayer(CustomEvent e)
	{  
		_hybrydBossAnimTransform.CrossFade("Oil Overseer_idle");
		_hybridBoosTeamAnimTransform[0].CrossFade("bigbot_idle");
		_hybridBoosTeamAnimTransform[1].CrossFade("bigbot_idle");
		playerShotToHybridBoss(true);
	}
	private void onCompleteGUI02(CustomEvent e)
	{
		_guiFunc = null;
		playerShotToHybridBoss();
	}
	private void playerShotToHybridBoss(bool pWithEvent = true)
	{ 
		// Aims at a point mirrored away from the boss (position + (position − boss)): with the
		// player at (65,0,45) and the boss at (69,0.5,45), the target is (61,−0.5,45).
		_mainCharacter.transform.LookAt(_mainCharacter.transform.position+(_mainCharacter.transform.position-_hybridBoss.transform.position));
		// The shot plays once. The idle clip is queued to start after the other clips finish, with
		// a 3-second fade.
		_mainCharacter.animation[ _animationPlayerPath [PLAYER_SHOT] ].wrapMode = WrapMode.Once;
		_mainCharacter.animation.CrossFade(_animationPlayerPath [PLAYER_SHOT], 0.1f);
		_mainCharacter.animation.CrossFadeQueued(_animationPlayerPath[PLAYER_IDLE], 3, QueueMode.CompleteOthers);
		GameObject lBullet = Resources.Load("Projectile/FX_Bullet_03") as GameObject;
		SoundControl.getInstance().playSound("soundShootFire",false);
		// The bullet spawns at the player with the prefab's rotation and is then turned to face
		// the boss.
		GameObject lBulletInstance = GameObjectFactory.InstantiateWithDebug(lBullet,_mainCharacter.transform.position,lBullet.transform.rotation) as GameObject;
		lBulletInstance.transform.LookAt(_hybridBoss.transform.position);
		// Only a shot fired with pWithEvent continues the cutscene on impact; shotAgain passes
		// false, so its bullet is visual only.
		if(pWithEvent)
			lBulletInstance.AddComponent<CollisionDetector>().addEventListener(CollisionDetector.ON_COLLISION_ENTER, onBulletCollisionWithHybridBoss);
	}
	private void shotAgain(CustomEvent e)
	{
		playerShotToHybridBoss(false);
	}
	private void onBulletCollisionWithHybridBoss(CustomEvent e)
	{
		// The boss reacts half a second after the hit.
		FTimer.createTimer(0.5f).addEventListener("e_timer_complete", afterDelayBulletCollisionInBossHybrid);
	} 
	private void afterDelayBulletCollisionInBossHybrid(CustomEvent e)
	{ 
		// The walk loops for the whole move. MoveTo shifts the boss 3 units along −x over 6
		// seconds, e.g. from (69,0.5,45) to (66,0.5,45). The 6-second timer matches the tween
		// length.
		_hybrydBossAnimTransform["Oil Overseer_walk_new"].wrapMode = WrapMode.Loop;
		_hybrydBossAnimTransform.CrossFade("Oil Overseer_walk_new");
		SoundAction lSoundAction = new SoundAction("Sounds/ScenarioSounds/oilseeker_youremine_01",false, 0.8f);
		lSoundAction.perform();
		iTween.MoveTo(_hybridBoss, iTween.Hash("time",6.0f,"easetype",iTween.EaseType.linear,"position",_hybridBoss.transform.position - new Vector3(3,0,0) ));
		FTimer.createTimer(6.0f).addEventListener("e_timer_complete",onCompleteHybridBossMoveToPlayerOnlyGUIAppears);
	}
	private void onCompleteHybridBossMoveToPlayerOnlyGUIAppears(CustomEvent e)
	{ 
		_hybrydBossAnimTransform.CrossFade("Oil Overseer_idle");
		// Once the boss arrives, the chain goes straight on to the melee step.
		onComplGUI02(null);
	}
	
	private void onComplGUI02(CustomEvent e)
	{ 
		_guiText00.removeEventListener("whole_text_is_visible_event",onComplGUI02);
		_guiFunc = null;
		onCompleteHybridBossMoveToPlayer(null);
	}
	
	private void onCompleteHybridBossMoveToPlayer(CustomEvent e)
	{ 
		// Three timers fire together at 0.7 s: the hit sound, the boss's return to idle and the
		// player's death. A fourth timer at 2.5 s sets the boss to idle again.
		_hybrydBossAnimTransform.CrossFade("Oil Overseer_melee_new");
		FTimer.createTimer(0.7f).addEventListener("e_timer_complete",onMeleeAttackSound);
		FTimer.createTimer(0.7f).addEventListener("e_timer_complete",onPlayerAttackSound);
		FTimer.createTimer(2.5f).addEventListener("e_timer_complete",onMeleeAttackSound);
		FTimer.createTimer(0.7f).addEventListener("e_timer_complete",onMainPlayerDies);
	}
	private void onPlayerAttackSound(CustomEvent e)
	{
		onPlayerHitSound();
	}
	
	private void onMeleeAttackSound(CustomEvent e)
	{
		_hybrydBossAnimTransform.CrossFade("Oil Overseer_idle");
	}
	
	private void onPlayerHitSound()
	{
		// Relies on the AudioSource that onPrepareBeforeScenario guarantees. The punch clip is
		// loaded from Resources on every call, and a second sound plays at 0.32 volume.
		_mainCharacter.GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sounds/ScenarioSounds/hit-by-punch1") as AudioClip);
		SoundAction lSound2 = new SoundAction("Sounds/ScenarioSounds/femaleBeingHurt",false,0.32f);
		lSound2.perform();
	}
	
	private void onMainPlayerDies(CustomEvent e)
	{ 
		_mainCharacter.animation.CrossFade( _animationPlayerPath [PLAYER_DIES] );
		onPlayerHitSound();
		// The action closes 3 seconds after the death clip starts.
		FTimer.createTimer(3.0f).addEventListener("e_timer_complete",onCompleteActions);
	}
	private void onCompleteActions(CustomEvent e)
	{
		onActionClose();
	}
	
	public override void onPrepareBeforeScenario ()
	{ 
		GameObject tpr = ExternalAssetRepository.getPrefab(499);
		_hybridBoss = GameObjectFactory.InstantiateWithDebug(tpr ,new Vector3(69,0.5f,45), tpr.transform.rotation) as GameObject;
		
		tpr = ExternalAssetRepository.getPrefab(19);
		
		tpr = ExternalAssetRepository.getPrefab(638);
		// The second slot is filled below from a different prefab.
		_hybridBoosTeam = new GameObject[]{
			GameObjectFactory.InstantiateWithDebug(tpr ,new Vector3(72,0.5f,46), tpr.transform.rotation) as GameObject,
			null,
		};
		
		tpr = ExternalAssetRepository.getPrefab(19);
		_hybridBoosTeam[1] = GameObjectFactory.InstantiateWithDebug(tpr ,new Vector3(72,0.5f,44), tpr.transform.rotation) as GameObject;
		
		// Removes every MonoBehaviour on the boss, the escorts and their children, so nothing but
		// the animations set here drives them.
		destroyAllScripts(_hybridBoosTeam[0].transform);
		destroyAllScripts(_hybridBoosTeam[1].transform);
		destroyAllScripts(_hybridBoss.transform);
		
		tpr = ExternalAssetRepository.getPrefab(656);
		_mainCharacter = GameObjectFactory.InstantiateWithDebug(tpr ,new Vector3(65,0,45), tpr.transform.rotation) as GameObject;
		
		// onPlayerHitSound needs an AudioSource on the player.
		if(_mainCharacter.GetComponent<AudioSource>() == null)
		_mainCharacter.AddComponent<AudioSource>();
		
		_mainCharacter.transform.LookAt(_hybridBoss.transform.position);
		
		
		_animationPlayerPath = new string[3];
		_playerType = MainSwitchController.getInstance().currentCharacterId;
		// Each clip index is Random.Range(0,100) % length. The int overload excludes 100, so with
		// 3 entries the values 0–99 give index 0 thirty-four times and indexes 1 and 2
		// thirty-three times each.
		_animationPlayerPath [PLAYER_IDLE]= _playerType != 1? 
			FemaleCharacter.FEMALE_IDLE[Random.Range(0,100)%FemaleCharacter.FEMALE_IDLE.Length] : MaleCharacter.MALE_IDLE[Random.Range(0,100)%MaleCharacter.MALE_IDLE.Length];
		_animationPlayerPath [PLAYER_SHOT]= _playerType != 1? 
			FemaleCharacter.FEMALE_SHOOT_BEAM[Random.Range(0,100)%FemaleCharacter.FEMALE_SHOOT_BEAM.Length] : MaleCharacter.MALE_SHOOT_BEAM[Random.Range(0,100)%MaleCharacter.MALE_SHOOT_BEAM.Length];
		_animationPlayerPath [PLAYER_DIES]= _playerType != 1? 
			FemaleCharacter.FEMALE_DIES[Random.Range(0,100)%FemaleCharacter.FEMALE_DIES.Length] : MaleCharacter.MALE_DIES[Random.Range(0,100)%MaleCharacter.MALE_DIES.Length];  
		
		// ltest[0] is the path prefix. Each clip is loaded from prefix plus name and registered
		// under that name, so later CrossFade calls by name find it.
		string[] ltest = MainSwitchController.getInstance().getIdlePathToAnimationOfUnusedCharacter(1);
		if(_mainCharacter.animation == null)
			_mainCharacter.AddComponent<Animation>();
		_mainCharacter.animation.AddClip(Resources.Load(ltest[0]+_animationPlayerPath [PLAYER_IDLE]) as AnimationClip,_animationPlayerPath [PLAYER_IDLE]);
		// Idle loops. The shot clip's wrap mode is set to Once at firing time instead.
		_mainCharacter.animation[_animationPlayerPath [PLAYER_IDLE]].wrapMode=  WrapMode.Loop;
		_mainCharacter.animation.AddClip(Resources.Load(ltest[0]+_animationPlayerPath [PLAYER_DIES]) as AnimationClip,_animationPlayerPath [PLAYER_DIES]);
		_mainCharacter.animation.AddClip(Resources.Load(ltest[0]+_animationPlayerPath [PLAYER_SHOT]) as AnimationClip,_animationPlayerPath [PLAYER_SHOT]);
		_mainCharacter.animation.CrossFade(_animationPlayerPath [PLAYER_IDLE]);
		
		// The animations sit on the children "Robot05" and "robot". Transform.Find returns null
		// when a child is missing, and reading .animation would then throw.
		_hybrydBossAnimTransform = _hybridBoss.transform.Find("Robot05").animation; 
		_hybridBoss.transform.Find("Robot05").gameObject.AddComponent<ScenarioAnimationEventRobot05>();
		_hybridBoosTeamAnimTransform = new Animation[2];
		_hybridBoosTeamAnimTransform[0] = _hybridBoosTeam[0].transform.Find("robot").animation;
		_hybridBoosTeamAnimTransform[1] = _hybridBoosTeam[1].transform.Find("robot").animation;
		// Rotations are about the world up axis: +90° for the boss, −90° for each escort, and 180°
		// for the player when the character id is not 1.
		_hybrydBossAnimTransform.transform.Rotate(Vector3.up,90,Space.World);
		_hybridBoosTeamAnimTransform[0].transform.Rotate(Vector3.up, -90, Space.World);
		_hybridBoosTeamAnimTransform[1].transform.Rotate(Vector3.up, -90, Space.World);
		if(MainSwitchController.getInstance().currentCharacterId != 1)
			_mainCharacter.transform.Rotate(Vector3.up, 180, Space.World);
		_hybrydBossAnimTransform.CrossFade("Oil Overseer_idle");
		_hybridBoosTeamAnimTransform[0].CrossFade("bigbot_idle");
		_hybridBoosTeamAnimTransform[1].CrossFade("bigbot_idle");
		
	}
	
	private void destroyAllScripts(Transform pTransform)
	{ 
		// GetComponentsInChildren includes the object itself, but not inactive children.
		// Object.Destroy takes effect at the end of the frame.
		MonoBehaviour[] vv= pTransform.GetComponentsInChildren<MonoBehaviour>();
		foreach(MonoBehaviour x in vv)
		{ 
			Object.Destroy(x);
		}
	}
	
	
	
}
