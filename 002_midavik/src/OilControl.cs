/*
 * Shows one oil tile and applies its effect. The tile sits just above its ground level and draws a
 * circular spill in its shader around a shared center. It also reports what stands on its cell so
 * the base class can slow that object. The shader radius grows over the first tenth of the effect
 * and shrinks over the last 15 percent.
 */
using UnityEngine;

public class OilControl : GroundEffectControl
{
	private Material _material;
	private float _maxDistance = 2f;
	private float _currentDistance = 0.01f;
	
	void Awake()
	{
		// Reading renderer.material gives this tile its own material instance, so shader values
		// set here change only this tile.
		_material = transform.renderer.material;
		_scaleFactor = 10f;
		gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
	}

	public void init(Int2 pPos, int pGroundLevel, GamePlay.ExplosiveSettings.ExplosiveInternalSettings pSettings)
	{
		initBase(pPos, pGroundLevel, pSettings);
		transform.position = new Vector3(pPos.x, pGroundLevel * 5f + 0.03f, pPos.y);
		adjustYPos();
	}
	
	public void setCenter(Int2 pCenter, float pMaxDistance)
	{
		// The radius is padded by 0.6, and the shader starts near zero so that updateEffect can
		// grow it.
		_maxDistance = pMaxDistance + 0.6f;
		_currentDistance = 0.01f;
		
		_material.SetFloat("_CenterX", pCenter.x);
		_material.SetFloat("_CenterY", pCenter.y);
		_material.SetFloat("_MaxDistance", _currentDistance);
	}
	
	protected override void handlePause(CustomEvent e)
	{
		base.handlePause(e);
		onPause();
	}
	
	protected override bool updateEffect(float pProgress)
	{
		// With progress inverted, the radius goes from 0 at 0 to full at 0.1: a maximum of 3.6 at
		// 0.05 gives 1.8. It then falls back to 0 between 0.85 and 1.
		pProgress = 1f - pProgress;
		if(pProgress < 0.1f)
		{
			_currentDistance = (0.1f - pProgress) / 0.1f;
			_material.SetFloat("_MaxDistance", (1f - _currentDistance) * _maxDistance);
		}
		else if(pProgress > 0.85f)
		{
			_currentDistance = (pProgress - 0.85f) / 0.15f;
			_material.SetFloat("_MaxDistance", (1f - _currentDistance) * _maxDistance);
		}
		
		// Returns false when nothing occupies this cell; otherwise the root object above receives
		// the oil's slow values.
		_gameObjectAbove = _groundLevel.getGameObject(_myPos.x, _myPos.y);
		if (_gameObjectAbove == null)
		{
			return false;
		}
		_gameObjectAbove = _gameObjectAbove.transform.root.gameObject;
		_decreaseHelthObject.attack_slow = _settings.attack_slow;
		_decreaseHelthObject.slow = _settings.slow;
		return true;
	}

	private void adjustYPos()
	{
		// Each ground level is 5 units tall, so this replaces the 0.03 offset set in init with
		// 0.055.
		float lYPos = _groundLevel.getLevel() * 5f + 0.055f;
		Vector3 lVector = transform.position;
		lVector.y = lYPos;
		transform.position = lVector;
	}

	private void onPause()
	{
		if(gameObject == null)
		{
			ContextPausingManager.getInstance().removeEventListener("pause_event", handlePause);
			return;
		}
		
		// The tile's tweens are paused while any menu is open and resumed otherwise.
		if(GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
		{
			iTween.Pause(gameObject);
			return;
		}
		
		iTween.Resume(gameObject);
	}
}
