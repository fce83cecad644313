	/*
	 * Vertical alignment with top negative, bottom positive and center zero.
	 */
	using UnityEngine;

	public enum vAligment
	{
		top = -1,
		center = 0,
		bottom = 1
	}
