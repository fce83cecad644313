/*
 * Receives animation events on a child of the swarm bot and forwards them to components on the
 * root: shootStarts and meleeStart both apply one melee hit unless the robot is dead, and step
 * events play the crawl sound.
 */
using UnityEngine; 

public class Robot12AnimationEvents : MonoBehaviour {
	
	private Robot12BulletMaker _robot12BulletMaker;
	
	private RobotSoundControl _robotSoundControl;
	private RobotControl _robotControl;
	
	void Awake(){
		_robotControl = transform.root.gameObject.GetComponent<RobotControl>();
		_robot12BulletMaker = transform.root.gameObject.GetComponent<Robot12BulletMaker>();
		_robotSoundControl = transform.root.gameObject.GetComponent<RobotSoundControl>();
	}
	
	
	public void shootStarts(){
		if (_robotControl.cheackIfDead()) return;
		_robot12BulletMaker.shootStarts();
	}
	
	public void shootStops(){
	}
	
	public void step01(){
		_robotSoundControl.playSoundAlt("Crawl", -1, false, false, false, false);
	}
	
	public void step02(){
		_robotSoundControl.playSoundAlt("Crawl", -1, false, false, false, false);
	}
		
	
	
	public void meleeStart(){
		if (_robotControl.cheackIfDead()) return;
		_robot12BulletMaker.shootStarts();
	}	
}
