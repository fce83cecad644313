using UnityEngine;

/// <summary>
/// The driller's energy net that holds the player (DrillerNetImpactProjectileBehaviour). There is
/// one net at a time; it stays where it was made unless it is attached to the player (e.g. while a
/// lift carries the player), and it goes when the player breaks free or the game resets.
/// </summary>
public static class Robot10BulletMaker
{
	private const string _PATH_TO_ENERGY_NET = "newEffects/Driller/EnergyNet";

	private static GameObject _energyNet;

	public static void CreateEnergyNet(Vector3 pPosition)
	{
		DestroyEnergyNet();

		Object lPrefab = Resources.Load(_PATH_TO_ENERGY_NET);
		if (lPrefab != null)
		{
			_energyNet = (GameObject)GameObjectFactory.InstantiateWithDebug(lPrefab, pPosition, Quaternion.identity);
		}
		else
		{
			_energyNet = new GameObject("EnergyNet");
			_energyNet.transform.position = pPosition;
		}
	}

	public static void AttachEnergyNetToPlayer()
	{
		if (_energyNet == null)
		{
			return;
		}
		_energyNet.transform.parent = PlayerAnimationControl.getInstance().transform;
	}

	public static void DetachEnergyNetToPlayer()
	{
		if (_energyNet == null)
		{
			return;
		}
		_energyNet.transform.parent = null;
	}

	public static void DestroyEnergyNet()
	{
		if (_energyNet != null)
		{
			Object.Destroy(_energyNet);
		}
		_energyNet = null;
	}
}
