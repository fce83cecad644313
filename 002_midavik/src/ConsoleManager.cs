/*
 * Empty Unity component; attached to a GameObject it adds no behavior.
 */
using UnityEngine;

public class ConsoleManager : MonoBehaviour
{
	
}
