/*
 * Checks reachability by sending one uncached HTTPS request, either to the given host or to the
 * remote domain's ping path. It reports success, the test type and an error text through a static
 * callback. The handler and test type are static, so a new call made before the answer arrives
 * replaces the pending ones.
 */
using UnityEngine;
using System;
using BestHTTP;

public class ConnectionTest
{
	private static System.Action<bool, string, string> _completionHandler;
	private static string _testtype = null;

	public static void isNetworkAvailable(System.Action<bool, string, string> completionHandler, string testtype = null, string domain = null) {
		_completionHandler = completionHandler;
		_testtype = testtype;
		string URL;
		if (domain != null) 
		{
			URL = domain;
		} else 
		{
			URL = Encryptor.REMOTE_DOMAIN + "ping";
		}
		// disable caching so iOS does not answer from its cache
		HTTPRequest request = new HTTPRequest(new Uri("https://" + URL), connectionResult);
		request.DisableCache = true;
		request.Send ();
	}

	private static void connectionResult(HTTPRequest request, HTTPResponse response) {
		if(_completionHandler == null) {
			return;
		}
		// No response means the request failed, and 404 is reported as an unknown host; every
		// other status counts as reachable. The handler is cleared afterwards, so it fires at most
		// once.
		if(response == null) {
			_completionHandler(false, _testtype, request.Exception.Message);
		} else if(response.StatusCode.Equals(404)) {
			_completionHandler(false, _testtype, "No such host is known");
		}else {
			_completionHandler(true, _testtype, null);
		}
		_completionHandler = null;
		_testtype = null;
	}
	
}
