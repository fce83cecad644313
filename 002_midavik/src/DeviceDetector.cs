/*
 * Reports whether the device counts as low-end; the answer is always true.
 */
using UnityEngine;

public class DeviceDetector{

	public static bool isLowEndDevice(){
		return true;
	}
}
