using UnityEngine;

using Garravel.NGUI;
using midavik;

/// <summary>
/// Holds the inspector references that LootScreenController reads in Awake.
/// </summary>
public class LootScreenConfig : MonoBehaviour {

	/// <summary>
	/// When this is unset, no replicators are created and Continue never appears.
	/// </summary>
	public ReplicatorV2 ReplicatorV2_Prefab;
	public UIButton ButtonContinue;
	public UIButton ButtonInventory;

	/*
     * #########################################################################
     * ##   Standart Methods
     * #########################################################################
     */
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
	
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
	
	}
}
