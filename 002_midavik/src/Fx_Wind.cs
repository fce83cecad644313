/*
 * Shows a wind beam as a two-point line renderer, using a spawn-point child found anywhere under
 * the root and the LightningBolt on it.
 */
using UnityEngine;

public class Fx_Wind : MonoBehaviour 
{
	public Material beamMaterial;
	private LightningBolt 	bolt;
	private GameObject 		boltObject;
	private LineRenderer 	line;

	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	/// <summary>
	/// Called from Start; sets boltObject and line.
	/// </summary>
	private void Init()
	{
		boltObject				= GetChildGameObject("fireBeamSpawnPoint(Clone)");		
		line					= GetComponent<LineRenderer>();

		if(boltObject != null)
		{
			bolt				= boltObject.GetComponent<LightningBolt> ();
			// The bolt is handed this component, the line is hidden and the bolt's speed and scale
			// are set. If the spawn point is missing, none of this happens and boltObject stays
			// null.
			bolt.ActivateWindFx	(this);
			CancelEffect		();

			bolt.speed			= 40;
			bolt.beamScale		= 2;
		}
	}

	public void StartEffect(Vector3 _from, Vector3 _to)
	{
		// Relies on Init having found boltObject.
		boltObject.renderer.sharedMaterial = beamMaterial;
		line.SetPosition			(0,_from);
		line.SetPosition			(1,_to);
		line.enabled 				= true;
	}
	
	public void CancelEffect()
	{
		line.enabled = false;
	}
	
	private GameObject GetChildGameObject(string withName)
	{
		Transform[] ts = this.gameObject.transform.root.GetComponentsInChildren<Transform>();
		
		foreach(Transform t in ts)
			if(t.gameObject.name == withName)
				return t.gameObject;
		return null;
	}
	
}
