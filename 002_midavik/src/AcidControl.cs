using UnityEngine;

public class AcidControl : GroundEffectControl {

	private ParticleEmitter _emitter;
	private ParticleSystem	_particleSystem;

	// Use this for initialization
	public void init (Int2 pPos, int pGroundLevel, GamePlay.ExplosiveSettings.ExplosiveInternalSettings pSettings){
		
		// initBase is called first because the fields used below, such as _isPause, come from the
		// base.
		initBase(pPos, pGroundLevel, pSettings);
		
		// Each ground level is 5 units high. The extra 0.03 lifts the decal just above the floor
		// so it does not z-fight.
		transform.position = new Vector3((float)pPos.x, pGroundLevel * 5f + 0.03f, (float)pPos.y);
		
		gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

		// The int Range excludes its upper bound, so stain10 to stain13 are chosen.
		int lNumberOfTexture = UnityEngine.Random.Range(10,14);		

		gameObject.renderer.material.SetTexture("_MainTex", Resources.Load("Oil/stain" + lNumberOfTexture) as Texture2D); 
		
		StartCoroutine("scaleTo");

		_emitter 		= (transform.Find("acidBallBase/acidMainBall/acidground") as Transform).particleEmitter;
		_particleSystem	= (transform.Find("acidBallBase/acidMainBall/acidSmoke") as Transform).GetComponent<ParticleSystem>();


		// Matches the current pause state, since the acid can be created while the game is paused.
		pauseIfNeeded();
	}
	
	private void pauseIfNeeded(){
		pauseEffects(_isPause);		
	}
	
	protected override void handleCustomPause(){
		pauseEffects(_isPause);
	}
	
	private void pauseEffects(bool pPause){		
		// Pause requests that arrive before init has found the emitters are ignored.
		if(_emitter == null || _particleSystem == null){
			return;
		}
		
		_emitter.enabled = !pPause;
		
		if(pPause){
			_particleSystem.Pause();
		} else {
			_particleSystem.Play();
		}
	}
	
	protected override bool updateEffect(float pProgress){

		float lEffectPower = 0;		
		
		// because virtual effect called from Update of the GroundEffectControl,
		// first half of duration is a create effect, so we need another 
		// progress calculation
		if(pProgress > 0.5f){
			lEffectPower = 1;	
		} else {
			// The first half of the duration builds up, so progress 0.25 gives power 0.5.
			lEffectPower = pProgress * 2;
		}
		
		_gameObjectAbove = _groundLevel.getGameObject(_myPos.x, _myPos.y);
		
		// Returns false when the tile has nothing on it, and the damage fields are then left as
		// they are.
		if(_gameObjectAbove == null){
			return false;		
		}
		
		// The root is used so that a hit on a child resolves to the whole unit.
		_gameObjectAbove = _gameObjectAbove.transform.root.gameObject;
				
		float 	lDeltaTime	= Time.deltaTime;

		// acid slows down the object above, we change slow of the _decreaseHelthObject
		_decreaseHelthObject.slow = Mathf.Lerp(_settings.slow, 1, 1.0f-lEffectPower);		
		
		
		// in that case our effect finished create phase
		if(lEffectPower > 0.5f){
			// Once past half power the damage jumps to 1.25 times, making full acid stronger than
			// the ramp.
			lEffectPower = 1.25f;
			
		} 
		
		// Damage is per second, scaled by frame time.
		_decreaseHelthObject.normalPower	= _settings.explosion_power * lDeltaTime * lEffectPower;			
		_decreaseHelthObject.onShieldPower	= _settings.shield_power * lDeltaTime * lEffectPower;
		
		
		return true;
	}
    protected override void onPlayerDeath()
    {
        //Notes for Statistics
		JSCallControl.statistics.death_acid++;
    }
}
