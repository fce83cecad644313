/*
 * Detaches from its parent on Start, then calls removeSelfAfterDelay with 1.
 */
using UnityEngine;


public class SplitBlast : FMonoBehaviour
{
	void Start () {
		transform.parent = null;
		removeSelfAfterDelay(1);
	}
}
