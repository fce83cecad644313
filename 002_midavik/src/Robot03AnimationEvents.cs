/*
 * Receives the robot's animation callbacks and forwards them. step01 and step02 play step sounds,
 * meleeStart triggers a melee swing, and shootStart fires a projectile. Components are looked up
 * on transform.root, so this script can sit on a child of the robot. Neither attack is forwarded
 * once the robot is dead.
 */
using UnityEngine;

public class Robot03AnimationEvents:MonoBehaviour
{
	private Robot03BulletMaker 						_robot03BulletMaker;
	private RobotSoundControl 						_robotSoundControl;
	private RobotControl 							_robotControl;
	
	
	
	
	void Awake()
	{
		_robotControl 								= transform.root.gameObject.GetComponent<RobotControl>();
		_robot03BulletMaker 						= transform.root.gameObject.GetComponent<Robot03BulletMaker>();
		_robotSoundControl						 	= transform.root.gameObject.GetComponent<RobotSoundControl>();
	}
	
	public void step01()
	{
		if(_robotSoundControl != null)
		{
			_robotSoundControl.playSoundAlt("RobotStep", 0, false, false, false, false);
		}
	}
	
	public void step02()
	{
		if(_robotSoundControl != null)
		{
			_robotSoundControl.playSoundAlt("RobotStep", 1, false, false, false, false);
		}
	}
	
	public void shootStart()
	{
		if(_robotControl.cheackIfDead())
		{
			return;
		}
		
		
		// A projectile is only fired while PROJECTILE_LOGIC_UNBLOCKED is true. switchFire in the
		// bullet maker acts only while that flag is false.
		if(GameGlobalVariables.Projectile.PROJECTILE_LOGIC_UNBLOCKED == true)
		{
			_robot03BulletMaker.produceBulletProjectile();
		}
	}
	
	public void meleeStart()
	{
		if(_robotControl.cheackIfDead())
		{
			return;
		}
		
											
		_robot03BulletMaker.shootStarts();
	}
	
	public void shootStop()
	{
	}
}
