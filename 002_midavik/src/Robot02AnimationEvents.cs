/*
 * Receives animation events by method name on this robot's model and forwards them to components
 * on the root object. A shot goes to the bullet maker unless the robot is dead, and the two step
 * events play different variants of the step sound.
 */
using UnityEngine;

public class Robot02AnimationEvents : MonoBehaviour {

    private Robot02BulletMaker _robot02BulletMaker;
    private RobotSoundControl _robotSoundControl;
    private RobotControl _robotControl;

    void Awake()
    {
        // All three components are taken from the root object, not from the animated child.
        _robotControl = transform.root.gameObject.GetComponent<RobotControl>();
        _robot02BulletMaker = transform.root.gameObject.GetComponent<Robot02BulletMaker>();
        _robotSoundControl = transform.root.gameObject.GetComponent<RobotSoundControl>();
    }

    public void shootStarts()
    {
        if (_robotControl.cheackIfDead())
        {
            return;
        }
        _robot02BulletMaker.shootStarts();

    }

    public void shootStops()
    {
    }

    public void step01()
    {
        _robotSoundControl.playSoundAlt("RobotStep", 0, false, false, false, false);
    }

    public void step02()
    {
        _robotSoundControl.playSoundAlt("RobotStep", 1, false, false, false, false);
    }
}
