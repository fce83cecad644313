	/*
	 * Horizontal alignment with left positive, right negative and middle zero.
	 */
	using UnityEngine;

	public enum hAligment
	{
		left = 1,
		middle = 0,
		right = -1
	}
