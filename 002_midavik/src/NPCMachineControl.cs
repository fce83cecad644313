/*
 * Plays the looping "work" animation of a machine tied to an NPC, found on the child "root". An
 * animation event that reaches rewindAnimation resets the clip to its start, or to its end when
 * reversed is set, then passes the rewind on to the NPC. Both methods stop at once after the NPC
 * is rescued. myNPCGameObject must be assigned before either is called, because its setter caches
 * the NPCControl they read.
 */
using UnityEngine;
using System.Collections;

public class NPCMachineControl : MonoBehaviour
{
	[HideInInspector] public int myID;
	private bool _reversed;
	/// <summary>
	/// A reversed machine plays "work" backwards at speed -1; otherwise at speed 1.
	/// </summary>
	[HideInInspector] public bool reversed
	{
		get{return _reversed;}
		set
		{
			_reversed = value;
			if(_reversed == true)
			{
				transform.Find("root").gameObject.GetComponent<Animation>()["work"].speed = -1.0f;
			}
			else
			{
				transform.Find("root").gameObject.GetComponent<Animation>()["work"].speed = 1.0f;
			}
		}
	}
	[HideInInspector] public bool iAmOccupied;
	public GameObject _myNPCGameObject;
	[HideInInspector] public GameObject myNPCGameObject
	{
		get{return _myNPCGameObject;}
		set
		{
			_myNPCGameObject = value;
			_myNPCController = myNPCGameObject.GetComponent<NPCControl>();
		}
	}
	
	private NPCControl _myNPCController;
	
	
	
	private bool _isWorkSoundBlocked;
	
    private Animation _myAnimation;
    private void Awake()
    {
        _myAnimation = transform.Find("root").gameObject.GetComponent<Animation>();
        
    }
	
	public void turnOnOffAnimation(bool isOn)
	{
		if(_myNPCController.isRescued == true)
		{
			_myAnimation.Stop("work");
			return;
		}
		if(isOn == true)
		{
			_myAnimation.Play("work");
			
			if(_isWorkSoundBlocked == false)
			{
				// Random.Range with int arguments gives 2 or 3, so work sounds are at least 2 or 3
				// seconds apart.
				StartCoroutine("waitBeforeNextWorkSound", (float)Random.Range(2,4));
			}
		}
		else
		{        
			_myAnimation.Stop("work");
		}
	}
	
	private IEnumerator waitBeforeNextWorkSound(float delay)
	{
		_isWorkSoundBlocked = true;
		if(_myNPCController != null)
		{
			_myNPCController.soundControl.playSound("NPCWork", -1);
		}
		yield return new WaitForSeconds(delay);
		_isWorkSoundBlocked = false;
	}

	public void lookAtThisNPC(Vector3 positionOfMyNPC)
	{
		transform.LookAt(new Vector3(positionOfMyNPC.x, transform.position.y, positionOfMyNPC.z));
	}
	
	public void rewindAnimation()
	{
		if(_myNPCController.isRescued == true)
		{
			return;
		}
		if(reversed == true)
		{
			// A reversed clip restarts from its end, since it plays backwards.
			_myAnimation["work"].time = _myAnimation["work"].length;
		}
		else
		{
			_myAnimation["work"].time = 0;
		}
		// Sample applies the new time at once, so the clip does not show a frame from before the
		// rewind.
		_myAnimation.Sample();

		if (myNPCGameObject)
		{
			myNPCGameObject.SendMessage("rewindAnimation");
		}
	}
	
	public void killImmedietly(float delay = 0.0f)
	{
	}
	
	public void setAnimationTime(float time)
	{
		_myAnimation["work"].time = time;
	}
	
	public void kill()
	{
	
	}
	
	
	private void OnBecameVisible()
	{
		enabled = true;
	}
	private void OnBecameInvisible()
	{
		enabled = false;
		
	}
}
