/*
 * Sends IRequest objects to the configured base URL with WWW and hands the raw response bytes back
 * to the request.
 */
using UnityEngine;
using System.Collections;

public class MTRemoteManager : MonoBehaviour 
{
	public string url;
	
	private Hashtable _header;
	
	public void Awake()
	{
		_header = new Hashtable();
	}
	
	public void OnDestroy () 
	{
		_header.Clear();
		_header = null;
	}
	
	public void AddHeader(string name, string value)
	{
		_header.Add(name, value);
	}
	
	public void ClearHeaders()
	{
		_header.Clear();
	}

	public void Call(IRequest request)
	{
		StartCoroutine(sendRequest(request));
	}

	IEnumerator sendRequest(IRequest request) 
	{
		byte[] postData = request.parsePostData();

		WWW caller = null;
		// A non-null body makes it a POST; otherwise a GET is sent to the same base URL plus the
		// request path.
		if (postData != null) {
			caller = new WWW(url + request.prepareURL(), postData, new System.Collections.Generic.Dictionary<string, string>());
		} else {
			caller = new WWW(url + request.prepareURL());
		}
		yield return caller;
		request.parseResponse(caller.bytes);
	}
}
