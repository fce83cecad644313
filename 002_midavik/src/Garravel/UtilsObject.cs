/*
 * Keeps one UtilsObject alive as a lazily created singleton: the Instance getter finds or builds
 * one, Awake registers it, and later copies destroy themselves.
 */
using System.Timers;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

namespace Garravel
{
	public class UtilsObject : MonoBehaviour
	{
		private static UtilsObject instance;
		private static bool applicationExists;
		
		public static UtilsObject Instance
		{
			get
			{
				// After OnApplicationQuit sets the flag, nothing is looked up or created, so the
				// getter may return null during shutdown.
				if (instance == null && !applicationExists)
				{
					instance = FindObjectOfType<UtilsObject>();
					if (instance == null)
					{
						GameObject sceneManagerObject = new GameObject("Garravel Utils", typeof(UtilsObject));
						UtilsObject sceneManager = sceneManagerObject.GetComponent<UtilsObject>();
						// Setup returns early if Awake already registered this component.
						sceneManager.Setup();
					}
				}
				return instance;
			}
		}
		
		private void Awake()
		{
			Setup();
		}
		
		private void OnDestroy()
		{
			// Only the registered instance clears the field, so destroying a duplicate leaves it
			// intact.
			if (instance == this)
			{
				instance = null;
			}
		}
		
		private void OnApplicationQuit()
		{
			applicationExists = true;
		}
		
		private void Setup()
		{
			if (instance == this)
			{
				return;
			}
			
			if (instance != null)
			{
				Debug.LogError("Only one Utils object can exists at this same time.");
				Destroy(gameObject);
				return;
			}
			instance = this;
		}
	}
}
