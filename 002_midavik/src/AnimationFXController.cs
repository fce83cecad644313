/*
 * Spawns a generator-flash object two units above the assigned transform, with that transform's
 * rotation, whenever Spawn_01 is called.
 */
using UnityEngine;

public class AnimationFXController : MonoBehaviour {

	public Transform prefab_01_Transform;

	public void Spawn_01 () {
		GameObjectFactory.getGameObject(PrefabEnum.GENERATOR_FLASH, 
										true, 
										prefab_01_Transform.position + new Vector3(0, 2.0f ,0),
										prefab_01_Transform.rotation, 
										0.8f,
										null);
	}
}
