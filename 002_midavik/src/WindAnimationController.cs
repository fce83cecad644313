/*
 * Picks one of four throw directions from where the mouse points relative to the player, then
 * turns the player toward that point over the next frames. GetWindAnimationName sets the target
 * vector and a forward or side flag, then starts StopRotationDelay. LateUpdate turns the player
 * while a flag is set. After 0.71 seconds the flags clear and OnRotationDone is sent to this game
 * object; Stop clears them early.
 */
using System.Collections;
using UnityEngine;

public class WindAnimationController : MonoBehaviour
{
    private const float _ROTATION_END_DELAY = 0.71f;

    private Transform _player;
	private bool _rotateForward;
	private bool _rotateSide;
	
	private Vector3? _targetRotationEuler;

    public AnimationInfo.Player.ThrowObjectOffType GetWindAnimationName(Transform player_transform, Vector3 mousePosition)
    {
        Ray ray = CameraSelection.getMainCamera().ScreenPointToRay(mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 50))
        {
            _player = player_transform;
            float angle;
            Vector3 hitPos = new Vector3(hit.point.x, player_transform.position.y, hit.point.z);
            Vector3 localPos = player_transform.InverseTransformPoint(hitPos);
            // The angle is measured in the player's local frame: 0 is ahead, +90 is right, -90 is
            // left and ±180 is behind. For example, the local point (1, 0, -2) gives about 153
            // degrees, which is SOUTH. Exact values of ±45 and ±135 match no branch and return
            // NONE.
            angle = Mathf.Atan2(localPos.x, localPos.z) * Mathf.Rad2Deg;
			
			Vector3 newDir = hitPos - player_transform.position;
			
            if (angle > -45 && angle < 45) // NORTH
            {
				_targetRotationEuler = newDir;
				
				_rotateForward = true;
				_rotateSide = false;
				StartCoroutine("StopRotationDelay");
				
				return AnimationInfo.Player.ThrowObjectOffType.THROW_NORTH;
            }
            if((angle > -135 && angle < -45)) // WEST
            {
				// West and south store the reversed direction, so the player's left or back side
				// ends up facing the point.
				_targetRotationEuler = -newDir;
				_rotateForward = false;
				_rotateSide = true;
				StartCoroutine("StopRotationDelay");
				
				return AnimationInfo.Player.ThrowObjectOffType.THROW_WEST;
            }
            if(angle > 45 && angle < 135) // EAST
            {
				_targetRotationEuler = newDir;
				
				_rotateForward = false;
				_rotateSide = true;
				StartCoroutine("StopRotationDelay");
				
				return AnimationInfo.Player.ThrowObjectOffType.THROW_EAST;
            }
            if (angle < -135 || angle > 135) //SOUTH
            {
				_targetRotationEuler = -newDir;
				_rotateForward = true;
				_rotateSide = false;
				StartCoroutine("StopRotationDelay");
				
				return AnimationInfo.Player.ThrowObjectOffType.THROW_SOUTH;
            }
        }
        return AnimationInfo.Player.ThrowObjectOffType.NONE;
    }

	void LateUpdate()
	{
		if (_rotateForward && _targetRotationEuler.HasValue)
		{
			// A blend factor of 50 * deltaTime is about 0.83 at 60 frames per second and reaches 1
			// at 50. There Lerp clamps and the axis snaps straight to the target.
			_player.forward = Vector3.Lerp(_player.forward, _targetRotationEuler.Value, 50 * Time.deltaTime); //used forward, because axis z is used to look when grabing items which forwarded as a model is
		}
		else if (_rotateSide && _targetRotationEuler.HasValue)
		{
		    _player.right = Vector3.Lerp(_player.right, _targetRotationEuler.Value, 50 * Time.deltaTime); //used right, because axis x is a default in model to look at something (and throwing items it's using this axis as default)
		}
	}
	
	public void Stop()
	{
		// Stopping by name stops every pending StopRotationDelay, so no OnRotationDone is sent
		// after Stop.
		StopCoroutine("StopRotationDelay");
		_rotateForward = false;
		_rotateSide = false;
	}
	
	private IEnumerator StopRotationDelay()
	{
		yield return new WaitForSeconds(_ROTATION_END_DELAY);
		StopRotation();
	}

	private void StopRotation()
	{
		_rotateForward = false;
		_rotateSide = false;
		gameObject.SendMessage("OnRotationDone", SendMessageOptions.DontRequireReceiver);
	}

	private void OnRotationComplete (CustomEvent e)
	{
		_rotateForward = false;
		_rotateSide = false;
		gameObject.SendMessage("OnRotationDone", SendMessageOptions.DontRequireReceiver);
	}
}
