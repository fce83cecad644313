/*
 * Receives animation events from robot 8's model and forwards them to components on the root
 * object: healing, two step sound variants, and projectile firing.
 */
using UnityEngine;

public class Robot08AnimationEvents : MonoBehaviour
{

	private Robot08BulletMaker _robot08BulletMaker;
	private RobotSoundControl _robotSoundControl;
	private RobotControl _robotControl;
    private Robot08Control _robot08Control;

	private void Awake()
	{
        _robot08Control = transform.root.gameObject.GetComponent<Robot08Control>();
        _robotControl = transform.root.gameObject.GetComponent<RobotControl>();
		_robot08BulletMaker = transform.root.gameObject.GetComponent<Robot08BulletMaker>();
		_robotSoundControl = transform.root.gameObject.GetComponent<RobotSoundControl>(); 
	}
    public void healAllInRange()
    {
        _robot08Control.healInRangeReleasedFromAnimEvent();
    }

	public void step01()
	{
		if(_robotSoundControl!=null)
		{
            _robotSoundControl.playSoundAlt("RobotStep", 0, false, false, false, false);
		}
	}

	public void step02()
	{
		if(_robotSoundControl!=null)
		{
            _robotSoundControl.playSoundAlt("RobotStep", 1, false, false, false, false);
		}
	}

	public void shootStart()
	{
		
		// A dead robot fires nothing. A projectile is requested only while projectile logic is
		// unblocked, and produceBulletProjectile then applies its own interval, reaction and stun
		// checks.
		if(_robotControl.cheackIfDead ())
			return;
		if(GameGlobalVariables.Projectile.PROJECTILE_LOGIC_UNBLOCKED)
		_robot08BulletMaker.produceBulletProjectile();
	}

	public void shootStop()
	{

	}
}
