/*
 * Owns one skill object per weapon mode and routes shoot requests to the active one. Every skill
 * gets the same Pointer<bool>, whose getter and setter read and write
 * _blockShootingWhenWeaponIsUsed. One skill blocking therefore stops shooting in all modes until
 * it clears the flag. init must run before shoot, canShoot, getLastUseFrame or initSoundControl,
 * since they index _weaponSkills unchecked. onReInitPlayer and clean do nothing before init.
 */
using UnityEngine;

public class WeaponSkillController {

    public Transform currentTarget;
    private BaseWeaponSkill[] _weaponSkills;

	private bool _blockShootingWhenWeaponIsUsed;
	private Pointer<bool> _blockShootingWhenWeaponIsUsedPtr;
	
	private GridControl _gridControl;

	public WeaponSkillController(){

		_blockShootingWhenWeaponIsUsed = false;
		_blockShootingWhenWeaponIsUsedPtr = new Pointer<bool>(
			()=>_blockShootingWhenWeaponIsUsed,
			(x)=>_blockShootingWhenWeaponIsUsed = x
	    );
	}

    /**
	 * @param pMode for which skill to get last use frame
	 * @return int last frame of shooting
	 * */
    public int getLastUseFrame(WeaponModes pMode)
    {
        return _weaponSkills[(int)pMode].getLastUseFrame();
    }

	public void init(){
        
        initWeapons();
	}
	
	public void assignGridControl(GridControl pGridControl)
	{
		_gridControl = pGridControl;
	}

    public void shoot(Transform pTarget, bool pForceDrain)
    {
		if (_blockShootingWhenWeaponIsUsed){
			return;
		}
		// currentTarget is set before the block and cooldown checks, so it changes even when no
		// shot follows.
		currentTarget = pTarget;
		// pForceDrain replaces the selected mode with DRAIN. A set block flag or a running
		// cooldown drops the request; otherwise grid running is switched off before the skill
		// fires.
		WeaponModes tempMode = !pForceDrain ? GameGlobalVariables.WEAPON_MODE : WeaponModes.DRAIN;
		if(_weaponSkills[(int)tempMode].isCooldown())
			return;
		if (_gridControl != null)
		{
			_gridControl.isRunning = false;
		}
		_weaponSkills[(int)tempMode].shoot (pTarget);
    }

    /// <summary>
    /// Same checks as the Transform overload, but currentTarget is left as it was. The fire, water
    /// and wind skills are written for this overload.
    /// </summary>
    public void shoot(Vector3 pTarget, bool pForceDrain = false)
    {
        if (_blockShootingWhenWeaponIsUsed){
			return;
		}
		WeaponModes tempMode = !pForceDrain ? GameGlobalVariables.WEAPON_MODE : WeaponModes.DRAIN;
        if (_weaponSkills[(int)tempMode].isCooldown())
            return;
        if (_gridControl != null)
        {
            _gridControl.isRunning = false;
        }
        _weaponSkills[(int)tempMode].shoot(pTarget);
    }

    /// <summary>
    /// True only when the target has an MBInteractiveObject whose interactive object is vulnerable
    /// to the chosen mode, a skill exists for that mode, and that skill does not forbid the target.
    /// </summary>
    public bool canAttackTarget(Transform pTarget, bool pForceDrain)
    {
        if (pTarget == null)
        {
            return false;
        }
    	int tempMode = pForceDrain ? (int)WeaponModes.DRAIN : (int)GameGlobalVariables.WEAPON_MODE;
    	MBInteractiveObject mbdo = pTarget.GetComponent<MBInteractiveObject>();
        if (mbdo == null)
        {
            return false;
        }
    	IInteractiveObject temp = mbdo.interactiveObject;
    	if (temp == null)
        {
            return false;
        }
    	if(!temp.isVulnerableOnSkill((WeaponModes)tempMode)){
			return false;
        }
	    if (_weaponSkills == null || _weaponSkills[tempMode] == null)
        {
            return false;
        }
        return !_weaponSkills[tempMode].objectIsForbiddenToBeTargetForThisSkill(pTarget);
    }
	
	public bool isShooting()
	{
		return _blockShootingWhenWeaponIsUsed;
	}

	/// <summary>
	/// Rejects NPCs, cell-slot and lift activators, and objects with ItemWindRotation before the
	/// active skill's own canShoot decides.
	/// </summary>
	public bool canShoot(Transform pTarget, bool pForceDrain)
    {
        if (pTarget == null)
        {
            return false;
        }
    	//checking if target has only auto move feature like timed platform, spikes etc.
    	if (targethasOnlyAutoMoveFeature(pTarget))
        {
            return false;
        }
    	if (pTarget.gameObject.GetComponent<ItemWindRotation>()){
			return false;
		}
		WeaponModes tempMode = !pForceDrain ? GameGlobalVariables.WEAPON_MODE : WeaponModes.DRAIN;
		return _weaponSkills[(int)tempMode].canShoot (pTarget);
    }

    /// <summary>
    /// True for any object with NPCControl and for interactive objects that are
    /// InteractiveCellSlotsActivator or InteractiveLiftActivator. Everything else is false,
    /// including objects without MBInteractiveObject.
    /// </summary>
    private bool targethasOnlyAutoMoveFeature(Transform pTarget)
    {
        if (pTarget == null)
        {
            return false;
        }
        if (pTarget.gameObject.GetComponent<NPCControl>())
        {
            return true;
        }
		MBInteractiveObject mbi = pTarget.gameObject.GetComponent<MBInteractiveObject>();
    	if (mbi == null)
        {
            return false;
        }
    	IInteractiveObject temp = mbi.interactiveObject;
    	if (temp == null)
        {
            return false;
        }
		if (temp is InteractiveCellSlotsActivator ||
			temp is InteractiveLiftActivator)
        {
            return true;
        }
        return false;
    }

    //sound just for skills sounds
    public void initSoundControl(ISoundControl pSoundControl)
    {
        for(int i=0;i<_weaponSkills.Length;i++)
        {
			_weaponSkills[i].assignSoundControl(pSoundControl);
        }
    }
    
    private void initWeapons()
	{
		_weaponSkills = new BaseWeaponSkill[(int)WeaponModes.NUMBER_OF_WEAPONS];
		// TORCH and FIRE_COLLECTOR get separate FireWeaponSkill instances, so they share no
		// per-instance state such as _cooldown.
		_weaponSkills[(int)WeaponModes.TORCH] = new FireWeaponSkill (_blockShootingWhenWeaponIsUsedPtr);
		_weaponSkills[(int)WeaponModes.FIRE_COLLECTOR] = new FireWeaponSkill (_blockShootingWhenWeaponIsUsedPtr);
		_weaponSkills[(int)WeaponModes.FLASK_OF_FAITH] = new CrystalWeaponSkill (_blockShootingWhenWeaponIsUsedPtr);
		_weaponSkills[(int)WeaponModes.WATER] = new WaterWeaponSkill (_blockShootingWhenWeaponIsUsedPtr);
		_weaponSkills[(int)WeaponModes.EARTH] = new EarthWeaponSkill (_blockShootingWhenWeaponIsUsedPtr);
		_weaponSkills[(int)WeaponModes.WIND] = new WindWeaponSkill (_blockShootingWhenWeaponIsUsedPtr);
		_weaponSkills[(int)WeaponModes.DRAIN] = new DrainWeaponSkill (_blockShootingWhenWeaponIsUsedPtr);
	}

	public void onReInitPlayer(Transform pHand){
		if (_weaponSkills == null) {
			return;
		}
		for (int i = 0; i < _weaponSkills.Length; i++) {
			_weaponSkills[i].onReinitPlayer(pHand);
		}
	}

	public void clean(){
		if (_weaponSkills == null) {
			return;
		}
		for (int i = 0; i < _weaponSkills.Length; i++) {
			_weaponSkills[i].clean();
		}
	}
}
