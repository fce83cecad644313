/*
 * Robot loot pickup: when the player collects it, it shows the replicator effect on the Player
 * object, increments the level's loot counter, broadcasts the change and plays the pickup sound.
 */
using UnityEngine;

public class DropRobotLoot : IDropItem
{
	
	public DropRobotLoot():base(){}
	
	private void Awake()
	{
		initBase();
	}

	override protected void showPlayerOnCollectEffect()
	{
		Transform lPlayer = GameObject.Find("Player").transform;
		PlayerEffectOnCollectDrop.showEffect(lPlayer, PrefabEnum.PLAYER_EFFECT_ON_COLLECT_REPLICATOR);
	}
		
	override protected void onUpdateStats()
	{
		GameGlobalVariables.LevelStats.LOOT_FOUND ++;
			
		// dispatch event for refreshing values
		CustomEvent lEvent = new CustomEvent("robotLootValueWasChanged");
		// Data holds the increment 1 and then the new LOOT_FOUND total; listeners match the event
		// name string exactly as spelled.
		lEvent.addData(1);
		lEvent.addData(GameGlobalVariables.LevelStats.LOOT_FOUND);
		
		GameGlobalEventDispatcher.Instance.dispatchEvent(lEvent);
	}
	
	protected void OnTriggerEnter(Collider other) 
	{
		if (actionOnTriggerCollisionEnter(other))
		{
			_gridControl.playerUnisexSoundControl.playSound(SoundParams.getDefaultWithSoundType("tpPickup"));
		}
	}	
}
