/*
 * Base behaviour for drops: subclasses call initBase from Awake, then the drop bobs in place until
 * AUTO_LOOT_TIME has passed and the player comes within AUTOCOLLECT_RANGE. It then backs away from
 * the player for 0.15 seconds at a quarter of the loot speed, and afterwards flies straight at
 * them. When a Player-tagged collider touches the drop, subclasses call
 * actionOnTriggerCollisionEnter, which runs the collect effect and stat hooks and then removes the
 * drop.
 */
using UnityEngine;

public class IDropItem : FMonoBehaviour
{
	
	public const float DEVIATION = 0.3f;
	protected SoundControl _soundControl;
	protected GameObject _player;
	protected GridControl _gridControl;
	protected int _level;
	
	private float _countChecktime = 0;
	private bool _goToPlayer = false;
	
	private bool _isTransformInit = false;
	private Vector3 _initTransformPos;
	private float _timeOfFlyingBackAfterGoToPlayerIsSet = 0;
	
	private Transform _beam;
	
	public IDropItem():base(){}

	virtual protected void onUpdateStats()
	{
		
	}
	
	protected void initBase()
	{
		_beam = transform.Find("beam");
			
		_soundControl = SoundControl.getInstance();
		_gridControl = GridControl.getInstance();
		_player = PlayerAnimationControl.getInstance().gameObject;
		_level = GridControl.getInstance().playerPosition[2];
		_countChecktime = GamePlay.Player.AUTO_LOOT_TIME;
	}
	
	private void OnEnable () 
	{
		// Cleared on each enable so that moveSin recaptures the base height from the current
		// position.
		_isTransformInit = false;
		
		if (_beam != null)
			_beam.particleSystem.enableEmission = true;
	}
	
	private void onCompleteTweenAnimation()
	{
	}
	
	private void moveSin()
	{
		if (!_isTransformInit)
		{
			_initTransformPos = transform.position;
			
			_isTransformInit = true;
		}

		var lNewPos = transform.position;
		// The height swings ±0.3 around the captured base with a period of 2π/4.5, about 1.4
		// seconds.
		lNewPos.y = _initTransformPos.y + Mathf.Sin( Time.time * 4.5f) * DEVIATION;
		transform.position = lNewPos;
	}
	
	private void LateUpdate()
	{
		if (GameGlobalVariables.GAME_OVER)
			return;
		
		_countChecktime -= Time.deltaTime;
		
		if (_countChecktime <= 0 && !_goToPlayer && Vector3.Distance(_player.transform.position, transform.position) <= GamePlay.Player.AUTOCOLLECT_RANGE)
		{
			_timeOfFlyingBackAfterGoToPlayerIsSet = 0.15f;
			_goToPlayer = true;

			if (_beam != null)
				_beam.particleSystem.enableEmission = false;
		}
		
		if (_goToPlayer)
		{
			_timeOfFlyingBackAfterGoToPlayerIsSet -= Time.deltaTime;
			
			if (_timeOfFlyingBackAfterGoToPlayerIsSet > 0)
			{
				moveSin();
				
				transform.LookAt(_player.transform);
				// After LookAt, a negative forward translate moves the drop away from the player;
				// moveSin still overrides the height during this phase.
				transform.Translate(-Vector3.forward * (GamePlay.Player.AUTOCOLLECT_LOOT_SPEED / 4f) * Time.deltaTime);
			}
			else
			{
				transform.LookAt(_player.transform);
				transform.Translate(Vector3.forward * GamePlay.Player.AUTOCOLLECT_LOOT_SPEED * Time.deltaTime);
			}
				
		} else
		{
			moveSin();
		}
	}
	
	virtual protected bool actionOnTriggerCollisionEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{	
			showPlayerOnCollectEffect();
			onUpdateStats();
			removeSelf();
			return true;
		}
		return false;
	}
	
	virtual protected void showPlayerOnCollectEffect()
	{
		
	}
	
	public override void removeSelf()
	{
		iTween.Stop(gameObject);
		base.removeSelf();
	}
}
