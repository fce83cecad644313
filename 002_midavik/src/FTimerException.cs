/*
 * An Exception that carries only a message string, passed to the base constructor.
 */
using UnityEngine;
using System;

public class FTimerException : Exception {

	public FTimerException(string pString) : base (pString) {
	}
}
