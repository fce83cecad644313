/*
 * A stun ground effect on one grid cell. On each update it targets the root object standing on the
 * cell and fills the damage object with slow, shield power and vulnerabilities taken from the
 * explosive settings.
 */
using UnityEngine;

public class ExplosiveStunControl: GroundEffectControl
{
	public void init(Int2 pPos, int pGroundLevel, GamePlay.ExplosiveSettings.ExplosiveInternalSettings pSettings)
	{
		initBase(pPos, pGroundLevel, pSettings);
	}
	
	override protected bool updateEffect(float pProgress)
	{
		pProgress = (1 - pProgress);
		
		if (_groundLevel.getLevelGridValueAtPosition(_myPos.x, _myPos.y) == 27)
		{
			cleanAndDestroy();
			return false;
		}
		
		_gameObjectAbove = _groundLevel.getGameObject(_myPos.x, _myPos.y);
		
		if (_gameObjectAbove == null)
			return false;
		
		_gameObjectAbove = _gameObjectAbove.transform.root.gameObject;
		
		_decreaseHelthObject.attack_slow = _settings.attack_slow;
		// shield_power is a per-second rate: 10 at 60 fps gives about 0.17 per frame.
		_decreaseHelthObject.onShieldPower = _settings.shield_power * Time.deltaTime;
		_decreaseHelthObject.shieldVulnerability = _settings.shield_vulnerability;
		_decreaseHelthObject.drainVulnerability = _settings.drain_vulnerability;
		
		return true;
	}
}
