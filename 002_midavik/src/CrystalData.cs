/*
 * Unity component carrying a crystal's value and callbacks; when its tween ends it reports itself
 * and destroys its object.
 */
using UnityEngine;
using System;

public class CrystalData : MonoBehaviour
{
	public int Value;
	
	public bool Flag = false;
	
	public GameObject LinkedObject;
	
	public Action<GameObject> onSpawn;
	public Action<GameObject> onDestroy;
	
	public void onTweenFinished()
	{
		onDestroy(gameObject);
		NGUITools.Destroy(gameObject);
	}
}
