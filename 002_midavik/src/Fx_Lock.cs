/*
 * Plays lock animations: lockStart, then cross-fades to lockIdle or lockEnd, with the Space and M
 * keys also triggering start and end.
 */
using UnityEngine;

public class Fx_Lock : MonoBehaviour 
{
	public void StartIdleAnimation()
	{
		animation.CrossFade ("lockIdle");
	}
	
	void Update()
	{
		if(Input.GetKeyDown (KeyCode.Space))
		{
			StartEffect ();
		}
		
		if(Input.GetKeyDown (KeyCode.M))
		{
			StopEffect ();
		}
	}
	
	public void StopEffect()
	{
		animation.CrossFade ("lockEnd");
	}
	
	public void StartEffect()
	{
		animation.Play ("lockStart");
	}
}
