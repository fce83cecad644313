/*
 * Tournament point pickup: when the player collects it, the set number of points is added to the
 * global drop statistics and the pickup sound plays.
 */
using UnityEngine;

public class DropItemTournamentPoint : IDropItem
{
	
	private const int _TOUNRMANET_ONE_POINTS= 1;

	private int _tournamentPoints;
	
	private Transform _transformGlow;
	
	public DropItemTournamentPoint():base(){}
	
	private void Awake()
	{
		initBase();
	}
	
	public void setTournamentPoints(int pTorunamentPoints)
	{
		_tournamentPoints = pTorunamentPoints;
	}
	
	override protected void onUpdateStats()
	{		
		JSCallControl.statistics.dropStastistics.turnamentPoints += _TOUNRMANET_ONE_POINTS * _tournamentPoints;
	}
	
	protected void OnTriggerEnter(Collider other) 
	{
		// True only when a Player-tagged collider collected the drop, so other colliders play no
		// sound.
		if (actionOnTriggerCollisionEnter(other))
		{
			_gridControl.playerUnisexSoundControl.playSound(SoundParams.getDefaultWithSoundType("tpPickup"));
		}
	}	
}
