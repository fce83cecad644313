using UnityEngine;
using System.Collections;

/// <summary>
/// Cross-fade between the camera of the scene being left and the camera of the scene being
/// loaded: each phase takes fadeTime seconds. The new scene's SceneCameraKeeper hands over its
/// camera as nextCamera (disabled), and TransitionOut switches the cameras over.
/// </summary>
public class SceneFadeTranstion : MonoBehaviour, ITransition
{
	public float fadeTime = 1f;

	public Camera lastCamera;
	public Camera nextCamera;

	public event OnTrasitionDelegate finishInHandler;
	public event OnTrasitionDelegate finishOutHandler;

	public void TransitionIn()
	{
		lastCamera = Camera.main;
		StartCoroutine(fadeIn());
	}

	public void TransitionOut()
	{
		StartCoroutine(fadeOut());
	}

	IEnumerator fadeIn()
	{
		yield return new WaitForSeconds(fadeTime);

		if (finishInHandler != null)
		{
			finishInHandler();
		}
	}

	IEnumerator fadeOut()
	{
		if (nextCamera)
		{
			nextCamera.enabled = true;
		}
		if (lastCamera && lastCamera != nextCamera)
		{
			lastCamera.enabled = false;
		}

		yield return new WaitForSeconds(fadeTime);

		if (finishOutHandler != null)
		{
			finishOutHandler();
		}
	}
}
