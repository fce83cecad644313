/*
 * Holds the shared patrol registry: one list of robot controls per patrol group id.
 */
using UnityEngine;
using static GamePlay;
using System.Collections.Generic;


public partial class IRobotControl : FMonoBehaviour {
	
	public static class PatrolControl{
	
		public static List<List<IRobotControl>> allRobotControlsInPatrolGroup;
		
		
	}
}
