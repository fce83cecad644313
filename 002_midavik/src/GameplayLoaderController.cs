using System;
using UnityEngine;

/// <summary>
/// The loading view of the gameplay loader scene; it is ready once it has started, and tells
/// onReady so.
/// </summary>
public class GameplayLoaderController : MonoBehaviour
{
	public event Action<GameplayLoaderController> onReady;

	private bool _isReady;

	public bool isReady
	{
		get { return _isReady; }
	}

	void Start()
	{
		_isReady = true;
		if (onReady != null)
		{
			onReady(this);
		}
	}
}
