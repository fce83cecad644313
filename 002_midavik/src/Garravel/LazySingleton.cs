using UnityEngine;

namespace Garravel
{
	/// <summary>
	/// A component of which a scene holds one: Instance finds it on first use and keeps it until it
	/// is destroyed; it is null when the scene holds none.
	/// </summary>
	public class LazySingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<T>();
				}
				return instance;
			}
		}

		protected virtual void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}
	}
}
