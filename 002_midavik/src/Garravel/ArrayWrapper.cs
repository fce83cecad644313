using System;

namespace Garravel
{
	/// <summary>
	/// List operations on arrays that inspector fields hold; the array is replaced by a resized
	/// copy.
	/// </summary>
	public class ArrayWrapper
	{
		public static void Add<T>(ref T[] array, T element)
		{
			int length = array == null ? 0 : array.Length;
			Array.Resize(ref array, length + 1);
			array[length] = element;
		}

		public static void RemoveAt<T>(ref T[] array, int index)
		{
			T[] result = new T[array.Length - 1];
			Array.Copy(array, 0, result, 0, index);
			Array.Copy(array, index + 1, result, index, array.Length - index - 1);
			array = result;
		}
	}
}
