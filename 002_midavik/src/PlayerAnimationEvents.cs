/*
 * Relays animation callbacks. The two step methods forward to the PlayerAnimationControl
 * singleton, and shootVictoryBeam spawns the end-game effect that Awake loads. The effect appears
 * half a unit above Inst_01_Pos with that transform's rotation, and is parented to this object so
 * it moves with it.
 */
using UnityEngine;

public class PlayerAnimationEvents : MonoBehaviour
{
	
	private GameObject Inst_01_;
	public Transform Inst_01_Pos;
	
	GameObject _endGameFX;
	
	GameObject _currentEffectInstance;
    
    void Awake ()
    {
        _endGameFX = PrefabRetriever.GetPrefab("unleashEnergyFx/endGameFX", false) as GameObject;
    }

    public void step_01()
    {
        PlayerAnimationControl.getInstance().step_01();
    }

    public void step_02()
    {
        PlayerAnimationControl.getInstance().step_02();
    }
	
	public void startShotBeam()
	{
	}
	
	public void earthWeapon()
	{
	}
	
	public void shootVictoryBeam()
	{
		_currentEffectInstance = GameObjectFactory.InstantiateWithDebug(_endGameFX, Inst_01_Pos.position + Vector3.up * 0.5f, Inst_01_Pos.rotation) as GameObject;
		_currentEffectInstance.transform.parent = transform;
	}
	
	public void completeShootingVictoryBeam()
	{
	}
}
