// Stand-in for BestHTTP's HTTPUpdateDelegator: the hidden object whose Update hands finished requests
// their callbacks on the frame loop, as the plug-in does.
using System.Collections.Concurrent;
using UnityEngine;

namespace BestHTTP
{
	public sealed class HTTPUpdateDelegator : MonoBehaviour
	{
		private static HTTPUpdateDelegator instance;

		// Requests whose answer (or failure) has come in; a Reset of the engine starts a new queue, so
		// answers to requests of the world before it are dropped.
		internal static ConcurrentQueue<HTTPRequest> Finished = new ConcurrentQueue<HTTPRequest>();

		static HTTPUpdateDelegator()
		{
			Engine.Resetting += () =>
			{
				instance = null;
				Finished = new ConcurrentQueue<HTTPRequest>();
			};
		}

		internal static void CheckInstance()
		{
			if (instance == null)
			{
				GameObject go = new GameObject("HTTP Update Delegator");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<HTTPUpdateDelegator>();
			}
		}

		void Update()
		{
			HTTPRequest request;
			while (Finished.TryDequeue(out request))
			{
				request.CallCallback();
			}
		}
	}
}
