/*
 * Keeps one application-wide object alive across scene loads and holds a lookup of controllers by
 * integer alias, which subclasses fill through the Init hook called from Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class MTApplicationManager : MonoBehaviour {
	static bool _existance = false;
	protected Dictionary<int, MonoBehaviour> _controllers = new Dictionary<int, MonoBehaviour>();
	
	public void Awake()
	{
		// The static flag is never cleared, so any later instance throws here.
		if(_existance == true) throw new UnityException("Application manager already exist");
		_existance = true;
		gameObject.tag = "GameController";
		Init();
		DontDestroyOnLoad(gameObject);
	}
	
	public void OnApplicationQuit()
	{
	}
	
	protected virtual void Init()
	{
	}
	
	protected virtual void Dispose()
	{
	}
	
	public MonoBehaviour GetController(int alias)
	{
		MonoBehaviour behaviour = null;
		if (_controllers.TryGetValue(alias, out behaviour) == true)
		{
			return behaviour;
		}
		return null;
	}
	
	public void Clear()
	{
		_controllers.Clear();
	}
}
