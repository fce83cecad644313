/*
 * Energy pickup built on IDropItem. When the base class signals a stats update it adds
 * amountOfMyEnergy to the game stats, unless the game is over. Trigger contacts are handed to the
 * base collection logic.
 */
using UnityEngine;

public class LootState : IDropItem
{
	private void Awake()
	{
		this._gameStatsManager = GameStatsManager.getInstance();
		// The stats manager is fetched before initBase so it is ready for any base callback.
		this.initBase();
	}

	protected override void onUpdateStats()
	{
		if (!GameGlobalVariables.GAME_OVER)
		{
			// Energy is not added after game over.
			this._gameStatsManager.AddEnergy(this.amountOfMyEnergy);
		}
	}

	protected void OnTriggerEnter(Collider other)
	{
		this.actionOnTriggerCollisionEnter(other);
	}

	[HideInInspector]
	public float amountOfMyEnergy;

	public int energyType;

	private GameStatsManager _gameStatsManager;
}
