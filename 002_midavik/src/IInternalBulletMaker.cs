/*
 * Gathers the components and singletons an enemy robot needs from its GameObject, then gives its
 * bullet-maker component its id. Subclasses call initAsyncController to bind a path-finding
 * function and a line-of-sight function into one binder registered with AsyncEnemyCallsController.
 * The register and unregister methods then move that binder in and out of the controller's normal
 * and priority lists, and clean removes it from both. The binder is created only in
 * initAsyncController, so those methods rely on it having run first.
 */
using FAssert;
using UnityEngine;

public class IInternalBulletMaker 
{
    public IRobotControl iRobotControl;
    public IRobotAnimationControl robotAnimationControl;
    public RobotControl robotControl;

    public RobotSoundControl robotSoundControl;
    public Transform player;
    public RobotLineOfSightObject robotLineOfSightObject;
    public MBInteractiveObject mbInteractiveObject;

    public GridReservationManager gridReserviationManager;

    public IRobotBulletMakerInternal_mb bulletMaker;

    public GridControl gridControl;
    public PlayerAnimationControl playerAnimationControl;

    public float        countTimeToNextGetHitAnimation;

    //LINE OF SIGHT
    public bool playerInView;
    public float distanceToPlayer;
  
    public bool waitForViewStatusChange;
    public bool mayBlockShoot;

    protected AsyncEnemyCallsController.BinderLosAndPathFindingFunc _binderLosAndPathFunc;
    public float                countNextViewUpdate;
    public Transform            myAtackTarget;
    public AsyncEnemyCallsController asyncEnemyCallsController;

    public IInternalBulletMaker(GameObject pGameObject)
    {
        // initMyId needs initVariables to have found the bullet-maker component first.
        initVariables(pGameObject);	
        bulletMaker.initMyId();
    }

    protected void initAsyncController(AsyncEnemyCallsController.EnemyPathFindingFunc pPathFindingFunc, AsyncEnemyCallsController.EnemyLosFunc pCustomAsync) {        
        // Without a custom function, line of sight falls back to the robot's own
        // RobotLineOfSightObject.updateLoS.
        if (pCustomAsync == null) {
            pCustomAsync = new AsyncEnemyCallsController.EnemyLosFunc(robotLineOfSightObject.updateLoS);
        }

        _binderLosAndPathFunc = new AsyncEnemyCallsController.BinderLosAndPathFindingFunc(pPathFindingFunc, pCustomAsync, iRobotControl.gameObject);        
        registerAsyncUpdate();
    }

    //============================| PRIVATE |===================================
    private void initVariables(GameObject pGameObject)
    {
		// The active state is recorded here and reapplied after all the lookups.
		bool enableObject = pGameObject.activeSelf;

        gridControl          = GridControl.getInstance();
        gridReserviationManager = GridReservationManager.getInstance();
        mbInteractiveObject  = pGameObject.GetComponent<MBInteractiveObject>();
	
        iRobotControl = pGameObject.GetComponent<IRobotControl>();
        // Other members read iRobotControl without checking it, so a missing component is reported
        // here.
        Assert.isNotNull(iRobotControl);

        robotAnimationControl = pGameObject.GetComponent<IRobotAnimationControl>();
        robotControl          = pGameObject.GetComponent<RobotControl>();
        robotSoundControl     = pGameObject.GetComponent<RobotSoundControl>();

        asyncEnemyCallsController = AsyncEnemyCallsController.getInstance();
        player = Main.GetPlayer().transform;
        robotLineOfSightObject = pGameObject.GetComponent<RobotLineOfSightObject>();
        // Falls back to a child object when the robot itself has no RobotLineOfSightObject.
        if(robotLineOfSightObject == null) robotLineOfSightObject = pGameObject.GetComponentInChildren<RobotLineOfSightObject>();
        myAtackTarget = player.transform;

        bulletMaker = pGameObject.GetComponent<IRobotBulletMakerInternal_mb>();

        playerAnimationControl = PlayerAnimationControl.getInstance();

		    pGameObject.SetActive(enableObject);

    }
    //==================== PUBLIC ==================================    
    public void registerAsPriorityFunc() {
        asyncEnemyCallsController.addFuncPriority(_binderLosAndPathFunc);    
    }

    public void registerAsNormalFunc() {
        // Removes only the priority entry; the binder stays in the normal list that
        // registerAsyncUpdate added it to.
        asyncEnemyCallsController.removeFuncPriority(_binderLosAndPathFunc);        
    }

	public void playPlayerHitByMeleeSound()
	{
		if (GameGlobalVariables.Shield.PLAYER_HAS_SHIELD) 
			GridControl.getInstance().playGetHitInShieldSound();
		else	
			GridControl.getInstance().playGetHitByMeleeSound();
	}

	public void playRobotGetHitSound()
	{
		// With no shield left, the robot plays its hit sound plus a randomized electro sound with
		// a 25 percent setting; otherwise it plays only the shield-hit sound.
		if (robotControl.shield <= 0.0f)
		{
			robotSoundControl.playSoundAlt( new SoundParams("GetHit",-1,false,false,true,false,false,Vector3.zero,string.Empty,0,false,0.1f));
            robotSoundControl.randomizeRobotCommonSoundWithPercentage("RobotElectroSound",25,false);
		}
		else
		{
            robotSoundControl.playRobotCommonSound("RobotCommonGetHitInShieldSound", -1, false);
		}
	}

    public void registerAsyncUpdate() {
        asyncEnemyCallsController.addFunc(_binderLosAndPathFunc);
    }

    public void unRegisterAsyncUpdate(bool pPermanently = false) {        
        // Permanent removal drops only the normal-list entry, and a temporary one only the
        // priority entry; clean drops both.
        if(pPermanently) asyncEnemyCallsController.removeFunc(_binderLosAndPathFunc);
        else asyncEnemyCallsController.removeFuncPriority(_binderLosAndPathFunc);
    }

    public virtual void clean()
    {
        asyncEnemyCallsController.removeFuncPriority(_binderLosAndPathFunc);
        asyncEnemyCallsController.removeFunc(_binderLosAndPathFunc);
    }
}
