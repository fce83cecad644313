using System.Collections;

/// <summary>
/// Self preloader with auto destroy. Should be attached to every not-pooled prefab, because it preloads the prefab just on scene.
/// </summary>
public class SelfPreloaderWithAutoDestroy : FMonoBehaviour
{
	/// <summary>
	/// Must be set before Start runs, because the coroutine reads it once when it starts waiting.
	/// </summary>
	private float _destroyDelay;

	private void Start()
	{
		StartCoroutine(destroyAfterTime());
	}
	public float destroyDelay
	{
		get
		{
			return _destroyDelay;
		}

		set
		{
			_destroyDelay = value;
		}
	}

	IEnumerator destroyAfterTime()
	{
		yield return new UnityEngine.WaitForSeconds(_destroyDelay);

		// removeSelf runs first, and then only this component is destroyed; the GameObject stays.
		removeSelf();
		Destroy(this);
	}
}
