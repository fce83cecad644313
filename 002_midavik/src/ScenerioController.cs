/*
 * Lazily created singleton that lives on its own GameObject and forwards Update and OnGUI to every
 * active scenario. createScenarios builds the list for a level and initializes only the first
 * scenario. If the level has none, it destroys its own GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
public class ScenerioController : FMonoBehaviour {

	// SINGLETONE
	private static ScenerioController _instance = null;
	public static ScenerioController getInstance()
	{ 
		if(_instance==null)
			_instance = new GameObject("_ScenerioController").AddComponent<ScenerioController>();
		return _instance;
	}
	
	private List<IScenerio> _scenerio;
	
	void Update () 
	{ 
		foreach(IScenerio x in _scenerio)
		{ 
			if( x.isActive )
			x.onScenarioTop();
		}
	}
	
	void OnGUI()
	{ 
		foreach(IScenerio x in _scenerio)
		{ 
			if( x.isActive )
			{   
				x.onScenarioTopGUI();
			}
		}
	}
	 
	public void createScenarios(string pLevelName)
	{ 
		_scenerio = IScenerio.buildScenarios(pLevelName);
		if(_scenerio.Count > 0){ 
		_scenerio[0].onScenarioInit();
		}else	
		{ 
			Object.Destroy(this.gameObject); 
		}
	}
	
	public List<int> getListOfAssetsRequiredByScenarios()
	{
		List<int> lNewList = new List<int>();
		return lNewList;
	} 
	
	public void setScenario(IScenerio pScenario)
	{
		
	}
	
	 
	
}
