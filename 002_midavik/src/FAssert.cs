using UnityEngine;

namespace FAssert
{
	/// <summary>
	/// Development checks: a failed check logs an error with the caller's stack and play goes on.
	/// </summary>
	public static class Assert
	{
		public static void isTrue(bool condition)
		{
			if (!condition)
			{
				fail("Assert.isTrue failed");
			}
		}

		public static void isNull(object value)
		{
			if (!isNullOrDestroyed(value))
			{
				fail("Assert.isNull failed");
			}
		}

		public static void isNotNull(object value)
		{
			if (isNullOrDestroyed(value))
			{
				fail("Assert.isNotNull failed");
			}
		}

		// A destroyed engine object compares equal to null through its own operator.
		private static bool isNullOrDestroyed(object value)
		{
			if (value == null)
			{
				return true;
			}
			Object unityObject = value as Object;
			return unityObject is Object && unityObject == null;
		}

		private static void fail(string message)
		{
			Debug.LogError(message + "\n" + System.Environment.StackTrace);
		}
	}
}
