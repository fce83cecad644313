/*
 * Energy score pickup; collecting it adds SCORE_ONE_POINT times its set amount to the level score,
 * so setScore(3) adds 1500.
 */
using UnityEngine;

public class DropItemEnergyScore : IDropItem 
{
	public static int SCORE_ONE_POINT = 500;
	
	private int _scoreToIncrement;
	
	private void Awake() 
	{
		initBase();
	}
	
	public void setScore(int pScore)
	{
		_scoreToIncrement = pScore;
	}

	override protected void onUpdateStats()
	{
		GameGlobalVariables.LevelStats.SCORE += SCORE_ONE_POINT * _scoreToIncrement;
	}
	
	protected void OnTriggerEnter(Collider other) 
	{	
		actionOnTriggerCollisionEnter(other);
	}
}
