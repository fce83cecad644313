using UnityEngine;

//script should be attached to the child
public class Robot05AnimationEvents : MonoBehaviour 
{
	/// <summary>
	/// All three components are found on the root object because this script sits on a child that
	/// carries the Animator events.
	/// </summary>
	Robot05BulletMaker _robot05BulletMaker;
    RobotSoundControl _robotSoundControl;
    RobotControl _robotControl;

	void Start () 
	{
        _robot05BulletMaker = transform.root.gameObject.GetComponent<Robot05BulletMaker>();
        _robotSoundControl = transform.root.gameObject.GetComponent<RobotSoundControl>();
        _robotControl = transform.root.gameObject.GetComponent<RobotControl>();
	}

    // shooting for next step, for veldkości ruchu  0.004 potrzebne 0.35    // ostatnio podobnie bylo z hyrbridem 06 // czy na pewno te eventy odpalają się tylko w animowancych klatkach !!!!!!!!11o4545151515
    // if there are many of those calls the animations goes slower.....
	public void shootStarts()
    {
        // Animation events can still fire after death; a dead robot must never deal damage.
        if(_robotControl.cheackIfDead()) 
        {
            return;
        }

		_robot05BulletMaker.shootStarts();
	}
		
    // for next step dla 0.002 potrzebne 0.4
	public void shootStops()//w animation clip01 w unity przypisuje event clip01 !!!!!!!
    {
    
    }

    // method called on way Oil Overseer is approaching the player        
    public void step01()
    {
        // step01 and step05 pick different step sounds; the method names must match the events in
        // the clips.
        _robotSoundControl.playSoundAlt("RobotStep", (int)RobotSoundState.STEP01);
    }
    
    // method called on way Oil Overseer is approaching the player        
    public void step05()
    {
        _robotSoundControl.playSoundAlt("RobotStep", (int)RobotSoundState.STEP02);
    }
}
