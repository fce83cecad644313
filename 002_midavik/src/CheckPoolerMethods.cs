/*
 * Pooler decorator that saves a ScaleComponent's destroyTime and initLocalScale when an object is
 * hidden and writes them back when the object is reused, then passes control to the wrapped
 * methods. The saved values sit in one cached struct per instance, so objects sharing an instance
 * share the most recent snapshot, and a hide should precede a use.
 */
using UnityEngine;

public class CheckPoolerMethods : PoolerMethodsDecorator
{
	private checkState _cachedInitCheckState;

	public CheckPoolerMethods() : base()
	{

	}

	public CheckPoolerMethods(IPoolerMethods pInnerPoolerMethods) : base(pInnerPoolerMethods)
	{
	}

	public override void actionOnHideElement(GameObject pGameObject)
	{

		GameObjectFactory.activateGameObjectForAWhile(pGameObject);
		ScaleComponent lSC = pGameObject.GetComponent<ScaleComponent>();
		if (lSC != null)
		{
			
			lSC.assignPrefabEnum(_prefabEnum);
			_cachedInitCheckState.destroyTime = lSC.destroyTime;
			_cachedInitCheckState.initLocalScale = lSC.initLocalScale;
		}
		GameObjectFactory.getBackLastGameObjectActivityState();
			base.actionOnHideElement(pGameObject);
	}
	public override void actionOnUseElement(GameObject pGameObject)
	{
		if(!pGameObject.activeSelf)
			pGameObject.SetActive(true);
		ScaleComponent lSC = pGameObject.GetComponent<ScaleComponent>();
		if (lSC != null)
		{
			lSC.c_reset = false;
            lSC.destroyTime = _cachedInitCheckState.destroyTime;
            lSC.initLocalScale = _cachedInitCheckState.initLocalScale;
            // Applies the restored scale to the transform right away, before initCheck runs.
            lSC.gameObject.transform.localScale = lSC.initLocalScale;
			lSC.initCheck();
		}
		base.actionOnUseElement(pGameObject);
	}
	private struct checkState
	{
		public float destroyTime;
		public Vector3 initLocalScale;
	}
}
