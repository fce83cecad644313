/*
 * Receives animation events on a part of the type 7 robot and forwards them to the robot's root
 * components. The step events play step sounds 0 and 1. The shoot event fires a projectile only
 * when the robot is alive and projectile logic is unblocked. The melee event calls the bullet
 * maker's shootStarts if the robot is alive.
 */
using UnityEngine;

public class Robot07AnimationEvents : MonoBehaviour
{
    Robot07BulletMaker _robot07BulletMaker;
    RobotSoundControl _robotSoundControl;
    RobotControl _robotControl;

    void Awake()
    {
        // All three components are taken from transform.root, so this object must sit inside the
        // robot's hierarchy.
        _robotControl =  transform.root.gameObject.GetComponent<RobotControl>();
        _robot07BulletMaker = transform.root.gameObject.GetComponent<Robot07BulletMaker>();
        _robotSoundControl= transform.root.gameObject.GetComponent<RobotSoundControl>();
    }

    public void step01()
    {
        // The step sound is skipped when the root has no RobotSoundControl.
        if (_robotSoundControl != null)
            _robotSoundControl.playSoundAlt("RobotStep",0,false,false,false,false);
    }
    public void step02()
    {
        if (_robotSoundControl != null)
            _robotSoundControl.playSoundAlt("RobotStep",1,false,false,false,false);
    }
    
    
    public void shootStart()
    {
        if (_robotControl.cheackIfDead() == true)
        {
            return;
        }
        // With projectile logic blocked, the event does nothing here.
        if (GameGlobalVariables.Projectile.PROJECTILE_LOGIC_UNBLOCKED)
        {
            _robot07BulletMaker.produceBulletProjectile();
        }
    }

    public void meleeStart()
    {
        if (_robotControl.cheackIfDead() == true)
        {
            return;
        }
        _robot07BulletMaker.shootStarts();
    }
    
    public void shootStop()
    {
    
    }
}
