// Stand-in for Stan's Assets' (UnionAssets) SA_Singleton<T>: the one instance of a plug-in manager, found in
// the world or made on a new object the first time it is asked for, and kept across level loads. The
// managers answer a call on a later frame, as the native plug-ins do, through AnswerNextFrame.
using System;
using System.Collections;
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	static SA_Singleton()
	{
		Engine.Resetting += () => _instance = null;
	}

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)FindObjectOfType(typeof(T));
				if (_instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	protected void AnswerNextFrame(Action answer)
	{
		StartCoroutine(Answer(answer));
	}

	private IEnumerator Answer(Action answer)
	{
		yield return null;
		answer();
	}
}
