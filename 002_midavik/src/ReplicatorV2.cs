/*
 * Runs one loot container: it moves in, waits while the player pulls its two icons apart, spins
 * through candidate items, then bursts a flash that reveals the final item. Setup supplies the
 * slot index, final item and options, and onFadeIn moves the container from FadeIn to ReadyToOpen.
 * RequestOpen calls from the touch targets then drive openness until it locks, and a Flash click
 * or the auto timeout ends the spin. The reveal is two alpha tweens on Flash chained through
 * onFullFlash, which places the final item and reports it through onFinished. Update animates
 * glow, lightning, plasma and hovering every frame according to CurState.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using midavik;

public class ReplicatorV2: MonoBehaviour
{
	protected enum State { FadeIn, ReadyToOpen, Locked, StopRoll }
	
	private IDataProvider _provider;

	/// <summary>
	/// Receives the final item, its displayed object and this container's local x once the flash
	/// peaks.
	/// </summary>
	public Action<Item, GameObject, float> onFinished;

	public ReplicatorV2TouchTarget IconTop;
	public UISprite GlowRedTop;
	public UISprite GlowBlueTop;
	
	public ReplicatorV2TouchTarget IconBottom;
	public UISprite GlowRedBottom;
	public UISprite GlowBlueBottom;
	
	public GameObject Tube;
	
	public ParticleSystem LightningBolts1;
	public ParticleSystem LightningBolts2;

	public UITexture[] Plasma;
	
	public UITexture InnerGlowTop;
	public UITexture InnerGlowBottom;

	public UISprite Flash;

	public ItemElement ItemPrefab;

	/// <summary>
	/// At full openness the tube's y scale is 2 * maxOpen / 100, which is 4 with the default 200.
	/// </summary>
	public float maxOpen = 200f;
	public float FlashTime = 0.25f;
	public float SlotSpinTime = 0.25f;
	/// <summary>
	/// Seconds after locking before the flash starts by itself if Flash is not clicked.
	/// </summary>
	public float SlotSpinAutoTimeout = 2.5f;
	public float ItemFinalScale = 1.333f;
	public Vector3 ItemFinalOffset = new Vector3(0f, 33f, 0f);
	public float HoverSpeed = 1f;
	public float HoverMagnitude = 10f;
	public float GlowFrequency = 2f;

	protected float OpenValueTop;
	protected float OpenValueBottom;
	
	protected ItemElement CurrentItem;
	protected Item FinalLoot;
	protected List<Item> LootOptions;
	protected int LootOptionIndex;
	protected float SlotSpinAutoTimeoutTime;
	protected float[] PlasmaOffsets;
	protected int _totalStars;
	protected int _index;
	protected Vector3 BasePos;
	protected Vector3 StartPos;
	protected float EffectiveHoverMagnitude;
	protected float GlowStrength;
	/// <summary>
	/// Openness from RequestOpen, from 0 to 1; Update uses it to shift the glow from red to blue.
	/// </summary>
	protected float GlowRatio;	

	protected SoundController _loopsnd;

	protected State CurState;
	
	/// <summary>
	/// _index staggers the move-in delay and the hover phase; LootOptions must be non-null before
	/// locking and FinalLoot before the flash, since both are read there.
	/// </summary>
	public void Setup(int index, Item item, List<Item> options)
	{
		_index = index;
		FinalLoot = item;
		LootOptions = options;
	}
	
	private IEnumerator StartDelayedSound(string name, float delay)
	{
		yield return new WaitForSeconds(delay);
		Facade.PlaySound(new PlaySoundDescription(name, new FPlaySoundDescription("main.sfx", 1)));		
	}
	
	void Start ()
	{
		_provider = SQLite.Instance;
		User user = _provider.Users.getUser();
		_totalStars = _provider.Rounds.bestResultInSum(user._id, "stars");

		OpenValueTop = 0f;
		OpenValueBottom = 0f;
		IconTop.OpenScale = 1f;
		// The bottom icon is mirrored, which is why it always receives negated openness.
		IconBottom.OpenScale = -1f;

		CurState = State.FadeIn;
		Flash.alpha = 0.01f;
		
		PlasmaOffsets = new float[Plasma.Length];
		for(int i = 0; i < PlasmaOffsets.Length; i++)
		{
			PlasmaOffsets[i] = UnityEngine.Random.value * 10;
		}

		for(int i = 0; i < Plasma.Length; i++)
		{
			// Each plasma layer gets an equal share, so the whole stack totals 0.5 alpha.
			Plasma[i].alpha = 0.5f / Plasma.Length;
		}

		// The item starts at zero scale, hidden until the spin tween grows it; drag, drop, physics
		// and its own scale tween are removed so it only displays.
		CurrentItem = (ItemElement)Instantiate(ItemPrefab);
		CurrentItem.transform.parent = transform;
		CurrentItem.transform.localScale = Vector3.zero;
		CurrentItem.transform.localPosition = Vector3.zero;
		Destroy(CurrentItem.gameObject.GetComponent<UIDragScrollView>());
		Destroy(CurrentItem.gameObject.GetComponent<ItemDragDrop>());
		Destroy(CurrentItem.gameObject.GetComponent<Rigidbody>());
		Destroy(CurrentItem.gameObject.GetComponent<TweenScale>());
		CurrentItem.allowOnPressEvents = false;
		
		StartPos = transform.localPosition;
		StartCoroutine(StartMoveInTweens());
	}
	
	private IEnumerator StartMoveInTweens()
	{
		// Waits until the end of the frame before reading the tween, then pins x to the start
		// position so the move-in never shifts the container sideways.
		yield return new WaitForEndOfFrame();

		TweenPosition tween = gameObject.GetComponent<TweenPosition>();
		tween.from.x = StartPos.x;			
		tween.to.x = StartPos.x;
		transform.localPosition = tween.from;
		// Slots enter one after another: index 0 after 0.5 s, index 1 after 0.75 s; the incoming
		// sound uses the same delay.
		tween.delay = 0.25f + (_index + 1) * 0.25f;
		tween.PlayForward();
		
		StartCoroutine(StartDelayedSound("loot-incoming", tween.delay));
	}
	
	public void RequestOpen (float value, ReplicatorV2TouchTarget requester)
	{
		float openness = 0f;
		switch (CurState)
		{

			case State.ReadyToOpen:

				// Each icon reports its own pull, and the larger of the two wins, clamped to 0..1.
				if(requester == IconTop) OpenValueTop = value;
				else if(requester == IconBottom) OpenValueBottom = value;
			
				openness = Mathf.Clamp01(Mathf.Max(OpenValueTop, OpenValueBottom));
			
				GlowRatio = openness;
			
				// Full openness locks both icons, starts the loop sound that onStartFlash stops,
				// and sets the auto-reveal deadline.
				if (openness >= 1f)
				{
					//On Lock
					Facade.PlaySound(new PlaySoundDescription("loot_container-open", new FPlaySoundDescription("main.sfx", 1)));
					_loopsnd = Facade.PlaySound(new PlaySoundDescription("loot_container-loop2", new FPlaySoundDescription("main.sfx", 1000)));

					SlotSpinAutoTimeoutTime = Time.fixedTime + SlotSpinAutoTimeout;
					CurState = State.Locked;
					IconTop.Locked = true;
					IconBottom.Locked = true;
					
					if(LootOptions.Count > 0)
					{
						ConfigureItem(LootOptions[0]);
					}
			
					// The curve goes 0, 1, 0 over SlotSpinTime, so each cycle pops the item in and
					// out; onItemZoomSwitch swaps the item and replays the tween, giving a
					// slot-machine spin.
					TweenScale tween = ((Component)CurrentItem).gameObject.AddComponent<TweenScale>();
					tween.AddOnFinished(onItemZoomSwitch);
					tween.duration = SlotSpinTime;
					tween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(0.5f, 1f, 0f, 0f), new Keyframe(1f, 0f, 0f, 0f));
					tween.from = Vector3.zero;
					tween.to = Vector3.one;
					tween.PlayForward();
			
					UIEventListener.Get(Flash.gameObject).onClick += onStartFlash;
				}

				break;
				
			// Once locked, later requests only keep the display fully open.
			case State.Locked:
				openness = 1f;
				break;
				
			case State.StopRoll:
				openness = 1f;
				break;
		}
		
		IconTop.SetOpen(openness);
		IconBottom.SetOpen(-openness);
		// For example, openness 0.5 with maxOpen 200 scales the tube to 2.
		Tube.transform.localScale = new Vector3(1f, openness * 2 * maxOpen / 100.0f, 1f);
	}
	
	private void onItemZoomSwitch()
	{
		if(LootOptions.Count > 0)
		{
			// Advances cyclically: with options A, B, C the spin shows A (set at lock), then B, C,
			// A and so on.
			LootOptionIndex = (LootOptionIndex + 1) % LootOptions.Count;
			ConfigureItem(LootOptions[LootOptionIndex]);
		}
		
		// The restart is deferred to the end of the frame; the null check covers the tween being
		// destroyed by onFullFlash in the meantime.
		StartCoroutine(RestartTween(((Component)CurrentItem).gameObject.GetComponent<TweenScale>()));
	}
	
	private IEnumerator RestartTween(UITweener Tween)
	{
		yield return new WaitForEndOfFrame();
		if(Tween != null)
		{
			Tween.ResetToBeginning();
			Tween.PlayForward();
		}
	}
	
	/// <summary>
	/// Reached by a Flash click, or by Update's timeout with null; switching to StopRoll and
	/// removing the handler keep it from running twice.
	/// </summary>
	private void onStartFlash(GameObject go)
	{	
		_loopsnd.StopSound();
		CurState = State.StopRoll;
		UIEventListener.Get(Flash.gameObject).onClick -= onStartFlash;
		
		//Player found item color burst
		if(FinalLoot.type == null) { Flash.color = Color.white; }
		else if(FinalLoot.type == "common")
		{	
			Flash.color = ColorFromHex.HexToColor("a0a0a1");
			Facade.PlaySound(new PlaySoundDescription("Itemloot1", new FPlaySoundDescription("main.sfx", 1)));
		}
		else if(FinalLoot.type == "uncommon")
		{
			Flash.color = Color.white;
			Facade.PlaySound(new PlaySoundDescription("itemloot2", new FPlaySoundDescription("main.sfx", 1)));
		}
		else if(FinalLoot.type == "rare")
		{
			Flash.color = ColorFromHex.HexToColor("ffc56d");
			Facade.PlaySound(new PlaySoundDescription("itemloot3", new FPlaySoundDescription("main.sfx", 1)));
		}
		
		TweenAlpha tween = ((Component)Flash).gameObject.AddComponent<TweenAlpha>();
		tween.from = 0f;
		tween.to = 1f;
		// Half of FlashTime is spent fading in here, and onFullFlash spends the other half fading
		// out.
		tween.duration = FlashTime * 0.5f;
		tween.AddOnFinished(onFullFlash);
		tween.PlayForward();
	}
	
	private void onFullFlash()
	{
		// Removing the scale tween ends the spin, so the final item stays at ItemFinalScale.
		Destroy(((Component)CurrentItem).gameObject.GetComponent<TweenScale>());
		((Component)CurrentItem).transform.localScale = new Vector3(ItemFinalScale, ItemFinalScale, ItemFinalScale);
		((Component)CurrentItem).transform.localPosition = ItemFinalOffset;
		ConfigureItem(FinalLoot);
		
		if(onFinished != null) 
		{
			onFinished(FinalLoot, CurrentItem.gameObject, base.gameObject.transform.localPosition.x);
		}
		
		LightningBolts1.emissionRate = 0;
		LightningBolts2.emissionRate = 0;
		foreach(var t in Plasma)
		{
			t.gameObject.SetActive(false);
		}

		InnerGlowTop.gameObject.SetActive(false);
		InnerGlowBottom.gameObject.SetActive(false);

		GlowRedTop.gameObject.SetActive(false);
		GlowBlueTop.gameObject.SetActive(false);
		GlowRedBottom.gameObject.SetActive(false);
		GlowBlueBottom.gameObject.SetActive(false);
		
		((Component)IconTop).GetComponent<UISprite>().spriteName = "Loot-Solid-Inactive";
		((Component)IconBottom).GetComponent<UISprite>().spriteName = "Loot-Solid-Inactive";

		TweenAlpha tween = ((Component)Flash).gameObject.AddComponent<TweenAlpha>();
		tween.from = 1f;
		tween.to = 0f;
		tween.duration = FlashTime * 0.5f;
		tween.PlayForward();
	}
	
	private string getPrimaryAttr(Item item)
	{
		// Enum.Parse throws if the category string matches no CATEGORY name; categories without a
		// case return null.
		Items.CATEGORY cat = (Items.CATEGORY)Enum.Parse(typeof(Items.CATEGORY), item.category);
		switch (cat)
		{
			case Items.CATEGORY.shoulder:
				return Items.ATTRIBUTES.armor.ToString();
				
			case Items.CATEGORY.torso:
				return Items.ATTRIBUTES.health.ToString();
				
			case Items.CATEGORY.power_glove:
				return Items.ATTRIBUTES.power.ToString();
				
			case Items.CATEGORY.backpack:
				return Items.ATTRIBUTES.shield.ToString();
				
			case Items.CATEGORY.sidebag:
				return Items.ATTRIBUTES.regen.ToString();
				
			case Items.CATEGORY.legs:
				return Items.ATTRIBUTES.shield.ToString();
				
			case Items.CATEGORY.shoes:
				return Items.ATTRIBUTES.health.ToString();
				
			default:
				return null;
		}
	}
	
	private void ConfigureItem(Item item)
	{
		if(item != null)
		{
			CurrentItem.item = item;
		
			if(item.type == null)
			{
				CurrentItem.item_name.applyGradient = false;
				CurrentItem.item_name.color = Color.white;
			}
			else if(item.type == "common")
			{
				CurrentItem.item_name.applyGradient = true;
				CurrentItem.item_name.gradientTop = ColorFromHex.HexToColor("a0a0a1");
				CurrentItem.item_name.gradientBottom = ColorFromHex.HexToColor("74787d");
			}
			else if(item.type == "uncommon")
			{
				CurrentItem.item_name.applyGradient = true;
				CurrentItem.item_name.gradientTop = Color.white;
				CurrentItem.item_name.gradientBottom = ColorFromHex.HexToColor("8e9aad");
			}
			else if(item.type == "rare")
			{
				CurrentItem.item_name.applyGradient = true;
				CurrentItem.item_name.gradientTop = ColorFromHex.HexToColor("ffc56d");
				CurrentItem.item_name.gradientBottom = ColorFromHex.HexToColor("d77b20");	
			}

			CurrentItem.item_name.text = item.name;
		
			CurrentItem.background.spriteName = "Shop-Slot-Grey";
			// Items whose required rank exceeds the player's best star total get a red slot and
			// show that rank.
			if(item.min_rank > _totalStars)
			{
				CurrentItem.background.spriteName = "Shop-Slot-Red";
			
				CurrentItem.stars.text = item.min_rank.ToString();
				((Component)CurrentItem.stars).gameObject.SetActive(true);
			}
			else
			{
				((Component)CurrentItem.stars).gameObject.SetActive(false);
			}
			CurrentItem.crystals.text = item.price_sell.ToString();
			CurrentItem.crystals.color = ArmoryScreenController.GREY_CRYSTAL;
			
			CurrentItem.icon.spriteName = item.shopimage;
			CurrentItem.setFrame(item.type);
	
			UILabel label;
			UISprite spr;
			// The left slot shows the primary attribute, and the right slot shows the first other
			// non-zero attribute in enum order, or is hidden if there is none. With no primary
			// attribute, both sides keep their previous contents.
			string primary = getPrimaryAttr(item);
			if(primary != null)
			{
				label = CurrentItem.left_label;
				spr = CurrentItem.left_icon;
				((Component)label).gameObject.SetActive(true);
				label.text = item.getAttribute(primary).ToString();
				spr.spriteName = ArmoryScreenController.ITEM_ATTRIBUTE_GFX[primary];
				
				label = CurrentItem.right_label;
				((Component)label).gameObject.SetActive(false);
				spr = CurrentItem.right_icon;
				foreach(var p in Enum.GetNames(typeof(Items.ATTRIBUTES)))
				{
					if(p != primary && item.getAttribute(p) != 0)
					{
						((Component)label).gameObject.SetActive(true);
						label.text = item.getAttribute(p).ToString();
						spr.spriteName = ArmoryScreenController.ITEM_ATTRIBUTE_GFX[p];
						break;
					}
				}
			}
		}
	}
	
	private void UpdateLightning()
	{
		// Lightning grows with the tube: y scale 2 at maxOpen 200 gives 1.3, clamped to 0.7, so
		// size stops growing at about openness 0.27.
		LightningBolts1.startSize = Mathf.Clamp((1.3f * Tube.transform.localScale.y * 100) / maxOpen, 0, 0.7f);
		LightningBolts2.startSize = Mathf.Clamp((1.3f * Tube.transform.localScale.y * 100) / maxOpen, 0, 0.7f);
		
		for(int i = 0; i < Plasma.Length; i++)
		{
			Rect rect = Plasma[i].uvRect;
			Vector3 pos = rect.center;
			// Each layer drifts its UV window along sines offset by i * 30, so the layers move out
			// of step.
			pos.x = 0.5f + (Mathf.Sin(Time.fixedTime * 1.3f + i * 30) * 0.11f);
			pos.y = 0.5f + (Mathf.Sin(Time.fixedTime * 0.8f + i * 30) * 0.07f);
			rect.center = pos;
			rect.width = 0.5f + (0.3f * (Mathf.Sin(Time.fixedTime * 0.71f + i * 30)));
			rect.height = 0.5f + (0.4f * (Mathf.Sin(Time.fixedTime * 0.51f + i * 30)));
			Plasma[i].uvRect = rect;
		}		
	}
	
	public void onFadeIn()
	{
		CurState = State.ReadyToOpen;
	}
	
	private void ApplyHovering()
	{
		// Hover amplitude grows by 0.1 per frame, reaching magnitude 10 after 100 frames; the
		// per-index time offset keeps containers out of sync.
		EffectiveHoverMagnitude = Mathf.Clamp(EffectiveHoverMagnitude + 0.1f, 0, HoverMagnitude);
		float lfTime = Time.fixedTime + _index * 333f;
		
		// Summing three sines gives an irregular drift of up to three times the magnitude away
		// from StartPos.
		BasePos.x = StartPos.x + EffectiveHoverMagnitude * (Mathf.Sin(lfTime * 1.3f * HoverSpeed + 100) + Mathf.Sin(lfTime * 0.4f * HoverSpeed + 200) + Mathf.Sin(lfTime * 1.9f * HoverSpeed + 300));
		BasePos.y = StartPos.y + EffectiveHoverMagnitude * (Mathf.Sin(lfTime * 1.5f * HoverSpeed + 500) + Mathf.Sin(lfTime * 0.3f * HoverSpeed + 600) + Mathf.Sin(lfTime * 1.6f * HoverSpeed + 700));
		BasePos.z = 0f;
		transform.localPosition = BasePos;
	}

	void Update ()
	{
		// The glow pulses between 0.5 and 1, and GlowRatio splits it between colors: ratio 0.25
		// gives red 0.75 and blue 0.25 of the pulse.
		GlowStrength = Mathf.Lerp(0.5f, 1f, (1f + Mathf.Sin(Time.fixedTime * GlowFrequency)) * 0.5f);
		
		GlowRedTop.alpha = GlowStrength * (1f - GlowRatio);
		GlowRedBottom.alpha = GlowStrength * (1f - GlowRatio);
		
		GlowBlueTop.alpha = GlowStrength * GlowRatio;
		GlowBlueBottom.alpha = GlowStrength * GlowRatio;		
		
		UpdateLightning();
		
		switch (CurState)
		{
			case State.FadeIn:
				break;
			case State.ReadyToOpen:
				ApplyHovering();
				break;
			case State.Locked:
				ApplyHovering();
				// Auto-reveal once the deadline passes; onStartFlash leaves Locked, so this fires
				// only once.
				if(Time.fixedTime > SlotSpinAutoTimeoutTime)
				{
					onStartFlash(null);
				}
				break;
			case State.StopRoll:
				ApplyHovering();
				break;
		}
	}
}
