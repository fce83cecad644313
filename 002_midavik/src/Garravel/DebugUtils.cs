using UnityEngine;

namespace Garravel
{
	/// <summary>
	/// Helpers for log messages.
	/// </summary>
	public class DebugUtils
	{
		/// <summary>
		/// The object's path from its root, e.g. "Level/Robots/Robot01".
		/// </summary>
		public static string GetNameInHierarchy(GameObject go)
		{
			if (go == null)
			{
				return "null";
			}
			string path = go.name;
			Transform parent = go.transform.parent;
			while (parent != null)
			{
				path = parent.name + "/" + path;
				parent = parent.parent;
			}
			return path;
		}

		/// <summary>
		/// Logs a warning when the value is missing.
		/// </summary>
		public static void WarningNull(Object value, string message)
		{
			if (value == null)
			{
				Debug.LogWarning(message);
			}
		}
	}
}
