/*
 * Countdown that starts when startCounting sets isSpotted and clears the flag once the set time
 * has passed in updateTimeCount.
 */
using UnityEngine;
public class OnSpottedByEnemyClass
{
	public bool isSpotted;
	private float _timeToStartRunning;
	private float _countDownToStartRunningToStartPoint;
	public OnSpottedByEnemyClass (float _timeToStartRunningValue)
	{
		_timeToStartRunning = _countDownToStartRunningToStartPoint = _timeToStartRunningValue;
	}
	public void startCounting ()
	{
		// Calls made while already spotted leave the running countdown as it is.
		if (isSpotted) {
			return;
		}
		isSpotted = true;
		_countDownToStartRunningToStartPoint = _timeToStartRunning;
	}
	public bool updateTimeCount ()
	{
		_countDownToStartRunningToStartPoint -= Time.deltaTime;
		if (_countDownToStartRunningToStartPoint <= 0f) {
			isSpotted = false;
			return false;
		}
		return true;
	}
}
