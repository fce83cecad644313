/*
 * Gold pickup: on wake it detaches its glow plane, and when a Player-tagged collider enters it
 * plays the pickup sound, destroys the glow, then destroys itself.
 */
using UnityEngine;

public class DropGold : IDropItem
{
	
	private const int _TOUNRMANET_ONE_POINTS= 1;
	
	private int _amountOfGold;
	
	private Transform _transformGlow;
	
	public DropGold():base(){}
	
	private void Awake()
	{
		initBase();
		_transformGlow = base.transform.Find("Plane");
		// Unparented, the glow stays still while the drop moves but no longer dies with it, hence
		// the explicit Destroy in onUpdateStats.
		_transformGlow.parent = null;
	}
	
	public void setAmountOfGold(int pAmountOfGold)
	{
		_amountOfGold = pAmountOfGold;
	}
	
	override protected void onUpdateStats()
	{
		Debug.Log("TODO: add gold to statistics: " + _amountOfGold);
		Destroy(_transformGlow.gameObject);
	}
	
	private void OnTriggerEnter(Collider other) 
	{
		if (other.gameObject.tag == "Player")
		{	
			_gridControl.playerUnisexSoundControl.playSound(SoundParams.getDefaultWithSoundType("tpPickup"));
			onUpdateStats();
			Destroy(gameObject);
		}
	}	
}
