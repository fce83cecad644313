/*
 * Plays a looping flipbook flash on a UITexture, with a looping sound that all instances share.
 * Init fetches the texture, loads the frames and fades in from black, and Update then advances
 * frames only after Init has set _animating. FadeOut tweens to black, and its finish callback
 * stops the animation and deactivates the object. The sound lives in a static field, so only an
 * Init made while no loop exists starts it, and the first instance to fade out or be destroyed
 * ends it for all.
 */
using UnityEngine;

public class FlashEffectAnimation : MonoBehaviour
{
	public enum ANIMATION_TYPES
	{
		SHOP,
		CRYSTALS
	}
	
	public enum COLORS
	{
		RED,
		BLUE
	}
	
	private const string _CRYSTAL_IMGS = "/effect_flash/crystal_";
	private const string _SHOP_IMGS = "/effect_flash/buy_";
	public ANIMATION_TYPES animation_type;
	
	public COLORS color = COLORS.BLUE;
	
	public const float _ANIMATION_TIME = 0.06f;
	public const float _FADE_TIME = 0.25f;
	public const float _LOOP_TIME = 0.1f / 1f;	
	
	/// <summary>
	/// Static, so one loop sound is shared by every instance; null means no loop is playing and
	/// lets the next Init start one.
	/// </summary>
	private static SoundController _loopsnd;
	
	/// <summary>
	/// Set in OnDestroy; PortalHelpers.CrystalEffect reads it before reactivating the effect.
	/// </summary>
	public bool killed;
	
	private Texture2D[] _textures;
	
	private COLORS _oldColor;
	private string _img_path;
	
	private UITexture _tex;
	private int _count;
	
	private float _time;
	private TweenColor _tween;
	private bool _animating;
	
	public void Init()
	{
		_tex = GetComponent<UITexture>();
		
		_img_path = "MainWelririx/img" + Garravel.UIResourcesQualityController.Instance.CurrentLevelPostfix;
		_animating = false;
		
		// Frames are reloaded only on first use or when color has changed since the last load; the
		// path joins the quality postfix, the type prefix and the lower-cased color, e.g.
		// ".../effect_flash/crystal_blue".
		if(_textures == null || color != _oldColor)
		{
			if(animation_type == ANIMATION_TYPES.SHOP)
			{			
				_textures = Resources.LoadAll<Texture2D>(_img_path + _SHOP_IMGS + color.ToString().ToLower());
			}
			else
			{
				_textures = Resources.LoadAll<Texture2D>(_img_path + _CRYSTAL_IMGS + color.ToString().ToLower());			
			}
			_oldColor = color;
		}		
		
		_tex.mainTexture = _textures[0];
		_time = 0;
		_count = 0;
		_tween = TweenColor.Begin(gameObject, _FADE_TIME, Color.white);
		_tween.from = Color.black;
		_tween.method = UITweener.Method.EaseIn;
		_tween.AddOnFinished(onTweenInDone);
		
		if(_loopsnd == null)
		{
			FPlaySoundDescription sound_prefs = new FPlaySoundDescription("main.sfx", 1000);
			FSoundTransform t = new FSoundTransform();
			t.volume = 0.5f;
			sound_prefs.localTransform = t;		
			_loopsnd = Facade.PlaySound(new PlaySoundDescription("loot_container-loop", sound_prefs));
		}
		
		_animating = true;		
	}
	
	public void onTweenInDone()
	{
		if(_tween != null)
		{
			_tween.RemoveOnFinished(onTweenInDone);
		}
	}
	
	public void onTweenOutDone()
	{
		if(_tween != null)
		{
			_tween.RemoveOnFinished(onTweenOutDone);
			_tween.ResetToBeginning();
			_tween = null;
		}
		
		_animating = false;
		gameObject.SetActive(false);
	}
	
	public void FadeOut(float delay = 0)
	{
		_tween = TweenColor.Begin(gameObject, _FADE_TIME, Color.black);
		_tween.delay = delay;
		
		// The sound fade is scheduled with the same delay as the visual tween, so both start
		// together.
		if(_loopsnd != null) Invoke("fadeSoundLoop", delay);
		_tween.AddOnFinished(onTweenOutDone);
	}
	
	private void fadeSoundLoop()
	{
		if(_loopsnd == null) return;
		
		_loopsnd.fadeOut(0.2f);
		_loopsnd = null;
	}
	
	private void Update()
	{
		if(_animating)
		{
			_time += Time.deltaTime;
			if(_time > _ANIMATION_TIME)
			{			
				_count++;			
				// The counter wraps to 0 right after the last frame is shown, and the next tick
				// increments it before use, so the loop cycles frames 1 to Length-1 and only Init
				// shows frame 0.
				_tex.mainTexture = _textures[_count];
				
				if(_count == _textures.Length - 1)
				{
					_count = 0;
				}
				
				// Subtracting instead of zeroing carries leftover time forward, so frames keep a
				// 0.06 s pace on average even when a frame runs long.
				_time -= _ANIMATION_TIME;
			}			
		}
	}
	
	private void OnDestroy()
	{
		killed = true;
		
		if(_loopsnd != null)
		{
			_loopsnd.StopSound();
			_loopsnd = null;
		}
		
		CancelInvoke();
	}

}
