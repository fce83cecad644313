/*
 * Component holding one public integer, alpha, for other scripts to read.
 */
using UnityEngine;

public class AlphaData : MonoBehaviour
{
	public int alpha;
}
