/*
 * Receives this robot's animation callbacks. shootStarts forwards a swing to Robot04BulletMaker
 * unless the robot is dead, and step01 and step02 play the step sound with 0 and 1 as the second
 * argument. Components are found on transform.root, so the script can sit on a child.
 */
using UnityEngine;

public class Robot04AnimationEvents:MonoBehaviour
{
	private Robot04BulletMaker 						_robot04BulletMaker;
	private RobotSoundControl 						_robotSoundControl;
	private RobotControl 							_robotControl;
	
	
	
	
	void Awake()
	{
		_robotControl 								= transform.root.gameObject.GetComponent<RobotControl>();
		_robot04BulletMaker 						= transform.root.gameObject.GetComponent<Robot04BulletMaker>();
		_robotSoundControl						 	= transform.root.gameObject.GetComponent<RobotSoundControl>();
	}
	
	public void shootStarts()
	{
		if(_robotControl.cheackIfDead())
		{
			return;
		}				
		_robot04BulletMaker.shootStarts();
	}
	
	public void shootStops()
	{
	}
	
	public void step01()
	{
		// Unlike the Robot03 events, the sound control is used without a null check.
		_robotSoundControl.playSoundAlt("RobotStep", 0, false, false, false, false);
	}
	
	public void step02()
	{
		_robotSoundControl.playSoundAlt("RobotStep", 1, false, false, false, false);
	}
}
