/*
 * Crystal pickup: when the player collects it, it shows the crystal collect effect on the Player
 * object, adds its crystal count to the global drop statistics, broadcasts the change and plays a
 * pickup sound.
 */
using UnityEngine;

public class DropItemCrystal : IDropItem
{
	public static int MULTIPLIER = 1;
	
	private int _crystals;
	
	private void Awake() 
	{
		initBase();
	}
	
	public void setCrystals(int pCrystals)
	{
		_crystals = pCrystals;
	}

	override protected void showPlayerOnCollectEffect()
	{
		Transform lPlayer = GameObject.Find("Player").transform;
		PlayerEffectOnCollectDrop.showEffect(lPlayer, PrefabEnum.PLAYER_EFFECT_ON_COLLECT_CRYSTAL);
	}
	
	override protected void onUpdateStats()
	{		
		JSCallControl.statistics.dropStastistics.crystals += _crystals;
		
		// dispatch event for refreshing values
		CustomEvent lEvent = new CustomEvent("cyrstalsValueWasChanged");
		// Data order is the gained amount, then the new total: 3 gained on a total of 10 gives [3,
		// 13].
		lEvent.addData(_crystals);
		lEvent.addData(JSCallControl.statistics.dropStastistics.crystals);
		
		GameGlobalEventDispatcher.Instance.dispatchEvent(lEvent);
	}
	
	protected void OnTriggerEnter(Collider other) 
	{
		if (actionOnTriggerCollisionEnter(other))
		{
			_gridControl.playerUnisexSoundControl.playSound("pCrystalPickup");
		}
	}
}
