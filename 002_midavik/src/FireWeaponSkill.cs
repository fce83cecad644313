/*
 * Fires the fire weapon in a straight horizontal line from the player. shoot(Vector3) picks an end
 * point up to 20 units away, and getFinalPos cuts it short at the nearest blocker while filling
 * _objectsToBeDestroyed with what the flame reaches. After a 0.2 second timer, onShoot plays the
 * sound, fires the laser effect toward _target and starts a 0.1 second timer. When that timer
 * ends, handleTakingDamageByFire sends damage to each listed object that still exists. _target and
 * _objectsToBeDestroyed are shared across these steps, so they hold only the latest shot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FireWeaponSkill : BaseWeaponSkill
{
	/**
	 * For fire effect
	 * */
	private FxFireLaser _fireLaser;
	private Vector3 _target;
	/// <summary>
	/// Rebuilt by each shoot, filled by getFinalPos and read later by handleTakingDamageByFire, so
	/// entries may be destroyed objects by the time damage is sent.
	/// </summary>
	private List<GameObject> _objectsToBeDestroyed;
	private int _layerToCheckFinalTarget;
	private int _layerToCheckDestroyableObjects;
	
	public FireWeaponSkill(Pointer<bool> pShootingBlockPtr): base(WeaponModes.FIRE, pShootingBlockPtr)
	{
		GameObject player = Main.GetPlayer();
		_fireLaser = player.GetComponent<FxFireLaser>();
		_cooldown = DevicesLevelValues.FIRE_COOLDOWN[DevicesLevelValues.FIRE_DEVICE_LEVEL];
		_blockShootingTime = 0.1f;
		_layerToCheckFinalTarget = 100679681;//WorldLayer,CadKit,ClosedDoor
		_layerToCheckDestroyableObjects = 117522432;//DestroyableObject, CadKit
	}
    
    public override void shoot(Transform pTarget)
    {
        throw new NotImplementedException("use shoot(Vector3) instead");
    }

	public override void shoot (Vector3 pInputPos)
	{
		_objectsToBeDestroyed = new List<GameObject>();
		
        this.lTarget = null;
		blockShooting();
		runCooldown ();

		float fireShootDelay = 0.2f;
		
		_playerControl.playShootProjectileAnimation(PlayerAnimationControl.SHOOT_ANIMATION_DURATION, AnimationInfo.Player.ShootAnimationType.SHOOT_FIRE, 1f);
		
		bool hitGrid = true;
		_target = determineDir(pInputPos, ref hitGrid);
		// The direction to the picked point is flattened and stretched to 20 units. For example, a
		// player at (0,0,0) and a picked point at (3,y,4) gives (0.6,0,0.8)*20 = (12,0,16). y is
		// reset after each step so the end point stays at the player's height.
		_target.y = _playerTransform.position.y;
		_target = _playerTransform.position + ((_target - _playerTransform.position).normalized * 20);
		_target.y = _playerTransform.position.y;
		_target = getFinalPos(_playerTransform.position, _target);
		_target.y = _playerTransform.position.y;
		
		_fireLaser.prepareEffect(_target);
		
		FTimer t = FTimer.createTimer (fireShootDelay);
		t.addEventListener("e_timer_complete", onShoot);
		t.initPauseListener (this._eventPauseDispatcher);
		t.initDestroyListener (this._eventDestroyDispatcher);
		
		JSCallControl.statistics.devicesStatistic[(int)DevicesStatistic.devices.TORCH].times ++;
	}

	/// <summary>
	/// Returns where the flame stops on the line from pFrom to pTo and adds objects in reach to
	/// _objectsToBeDestroyed. The checks run in order: a grid walk for the nearest cell holding 27
	/// with no InteractiveEnemy within 1, one ray to the first blocker within 50 units, then either
	/// a 0.5 unit overlap sphere at the start or a ray sweep up to the nearer stop point.
	/// </summary>
	private Vector3 getFinalPos(Vector3 pFrom, Vector3 pTo)
	{
		pFrom.y -= 0.4f; //zamiana pozycji w stosunku do prostej wymagającej przy małych obiektach inaczej w dal celu nie zadeklaruje minimalnej wartości odległości takiego obiektu
		pTo.y = pFrom.y;
		
		RaycastHit hit;
		Ray ray = new Ray(pFrom, pTo - pFrom);
		Vector3 inVectorPos = pTo;
		Int2 position = new Int2();
		float stepLength = 0.5f;
		int levelIndex = (int)(pFrom.y / 5);
		GroundLevel currentLevel = LevelGridControl.getInstance().getGroundLevel(levelIndex);
		Vector3 stepVectorPos;
		Vector3 dirNormal = (pTo - pFrom).normalized;
		dirNormal.y = 0;
		float grassMinDistance = 100;
		Vector3 minDistToGrass = inVectorPos;
		// Steps run from 15 down to 1, each 0.5 units long, so the walk goes from 7.5 units ahead
		// to 0.5 units ahead. A step with negative x or z ends the whole walk, including the
		// nearer steps not yet checked.
		for (float f = 15; f > 0; f--)
		{
			stepVectorPos = pFrom + (f * dirNormal * stepLength);
			if (stepVectorPos.x < 0 || stepVectorPos.z < 0)
			{
				break;
			}
			position = new Int2(Mathf.RoundToInt(stepVectorPos.x), Mathf.RoundToInt(stepVectorPos.z));
			
			if (currentLevel.getLevelGridValueAtPosition(position.x, position.y) == 27 && !GFTools.isInteractiveAround<InteractiveEnemy>(1, currentLevel, position))
			{
				// This measures from pFrom to the matching step, so grassMinDistance ends at the
				// nearest match.
				grassMinDistance = Vector3.Distance(stepVectorPos, pFrom);
                minDistToGrass = stepVectorPos;
			}
		}

		if (Physics.Raycast (ray, out hit, 50, _layerToCheckFinalTarget))
		{
			// A hit on layer 0, or one beyond the nearest grid match, is not damaged, but its
			// point still becomes the ray's stop point.
			if (hit.transform.gameObject.layer != 0 && Vector3.Distance(hit.point,pFrom) < grassMinDistance)
			{
				_objectsToBeDestroyed.Add(hit.transform.gameObject);
			}
			inVectorPos = hit.point;
		}
		
		Collider[] hitColliders = Physics.OverlapSphere(pFrom, 0.5f, _layerToCheckDestroyableObjects);
		if (hitColliders.Length > 0)
		{
			Vector3 centerMass = Vector3.zero;
			int placesCounter = 0;
			Vector3 normalDir = (pTo - pFrom).normalized;
			for (int i = 0; i < hitColliders.Length; i ++)
			{
				Collider c = hitColliders[i];
				Vector3 temp = c.bounds.center;
				Vector3 newDir = (temp - pFrom).normalized;
				// Keeps only colliders whose centre lies within about 45 degrees of the aim, since
				// a dot product of 0.7 between unit vectors is an angle near 45.6 degrees.
				if (Vector3.Dot(normalDir, newDir) < 0.7f)
				{
					continue;
				}
				if (c.gameObject.layer == 0)
				{
					return c.bounds.center;
				}
				if (!_objectsToBeDestroyed.Contains(c.gameObject))
				{
					_objectsToBeDestroyed.Add(c.gameObject);
				} 
				placesCounter ++;
				centerMass += c.bounds.center;
			}
			if (placesCounter > 0)
			{
				Vector3 returnType = centerMass / placesCounter;
				// The stop point is the average of the kept centres unless the grid match is
				// nearer. For example, centres at (1,0,0) and (1,0,2) average to (1,0,1).
				return (Vector3.Distance(minDistToGrass, pFrom) < Vector3.Distance(returnType, pFrom)) ? minDistToGrass : returnType;
			}
		}
		
		// The sweep reaches only as far as the nearer of the grid match and the ray stop, so
		// objects behind that point are not collected.
		float maxDistanceForRaycast = Vector3.Distance((Vector3.Distance(minDistToGrass, pFrom) < Vector3.Distance(inVectorPos, pFrom)) ? minDistToGrass : inVectorPos, pFrom);
		RaycastHit[] hitsForDynamicObjects = Physics.RaycastAll (ray, maxDistanceForRaycast, _layerToCheckDestroyableObjects);
		for (int i = 0; i < hitsForDynamicObjects.Length; i++)
		{
			if (hitsForDynamicObjects[i].transform.gameObject.layer == 0)
			{
				return hitsForDynamicObjects[i].point;
			}
			if (_objectsToBeDestroyed.Contains(hitsForDynamicObjects[i].transform.gameObject))
			{
				continue;
			}
			_objectsToBeDestroyed.Add(hitsForDynamicObjects[i].transform.gameObject);
		}
		return (Vector3.Distance(minDistToGrass, pFrom) < Vector3.Distance(inVectorPos, pFrom)) ? minDistToGrass : inVectorPos;
	}
	
	
	private void onShoot(CustomEvent e){
		
		playSound("pShootFire");
		
		CustomEvent ev = new CustomEvent("e_timer_complete");
		ev.addData(lTarget);
		FTimer t = FTimer.createTimer (0.1f, null, false, 0.1f, ev);
		
		t.addEventListener("e_timer_complete", handleTakingDamageByFire);
		t.initPauseListener (this._eventPauseDispatcher);
		t.initDestroyListener (this._eventDestroyDispatcher);
		
		_fireLaser.Shoot(_target, 0.2f);
		CameraShaking.getInstance().shake();
	}
	
	private void handleTakingDamageByFire(CustomEvent e)
	{
		GameElement.DecreaseHealthObject forDecreaseMethod = new GameElement.DecreaseHealthObject();
        forDecreaseMethod.normalPower = DevicesLevelValues.FIRE_DESTORY_POWER[DevicesLevelValues.FIRE_DEVICE_LEVEL];
        forDecreaseMethod.onShieldPower = DevicesLevelValues.FIRE_DESTORY_SHIELD_POWER[DevicesLevelValues.FIRE_DEVICE_LEVEL];
		forDecreaseMethod.skillType = DecreaseHealthType.FIRE;
		int counter = 0;
		
		for (int i = 0; i < _objectsToBeDestroyed.Count; i++)
		{
			// Destroyed objects compare equal to null in Unity and are skipped. Objects without a
			// decreaseHealth receiver still count towards counter.
			if (_objectsToBeDestroyed[i] == null)
				continue;
			++ counter;
			_objectsToBeDestroyed[i].SendMessage("decreaseHealth", forDecreaseMethod, SendMessageOptions.DontRequireReceiver);
		}

		JSCallControl.statistics.destroyAttack (counter);
	}
}
