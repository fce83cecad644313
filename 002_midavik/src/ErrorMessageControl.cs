/*
 * Declares an FMonoBehaviour subclass that adds no members of its own.
 */
using UnityEngine;
public class ErrorMessageControl : FMonoBehaviour {
}
