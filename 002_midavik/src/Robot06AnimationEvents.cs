using UnityEngine;

//script should be attached to the child
public class Robot06AnimationEvents : MonoBehaviour 
{
    Robot06BulletMaker _robot06BulletMaker;
    RobotSoundControl _robotSoundControl;
    RobotControl _robotControl;

    /// <summary>
    /// References are taken in Awake so they exist before any animation event can fire.
    /// </summary>
    void Awake()
    {
        _robotControl = transform.root.gameObject.GetComponent< RobotControl >();
        _robot06BulletMaker = transform.root.gameObject.GetComponent<Robot06BulletMaker>();
        _robotSoundControl = transform.root.gameObject.GetComponent<RobotSoundControl>();
    }

    // shooting for next step, for veldkości ruchu  0.004 potrzebne 0.35    // ostatnio podobnie bylo z hyrbridem 06 // czy na pewno te eventy odpalają się tylko w animowancych klatkach !!!!!!!!11o4545151515
    // if there are many of those calls the animations goes slower.....
    public void shootStarts()
    {
        // Events fired after death must not trigger an attack.
        if (_robotControl.cheackIfDead())
        {
            return;
        }
         
         _robot06BulletMaker.shootStarts();
    }

    // for next step dla 0.002 potrzebne 0.4
    public void shootStops()//w animation clip01 w unity przypisuje event clip01 !!!!!!!
    {
    }


    // method called on way bot approaches the player        
    public void step01()
    {
        // The extra flags sent with the step sounds differ from robot type 5, which uses the
        // default call.
        _robotSoundControl.playSoundAlt("RobotStep", (int)RobotSoundState.STEP01, false, true);
    }
    
    // method called on way bot approaches the player        
    public void step02()
    {
        _robotSoundControl.playSoundAlt("RobotStep", (int)RobotSoundState.STEP02, false, true);
    }
}
