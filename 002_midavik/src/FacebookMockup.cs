/*
 * Offers a Facebook-style static API in which most calls do nothing or return fixed values. Only
 * getMe goes to the network: it sends a /me Graph API request through BestHTTP, using the token
 * from LocalConnectionSettings. Each caller's callback is kept in a static field. graphResult
 * later parses the reply, invokes one stored callback and clears it, so each kind of call can have
 * only one pending callback at a time.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using JsonFx.Json;

public class FacebookMockup
{
    private static System.Action<string, object> meCompletionHandler;
    private static System.Action<string, object> friendCompletionHandler;
    
    public static void init()
    {
    }

    public static bool isSessionValid()
    {
        return true;
    }

    public static void getMe(System.Action<string, object> completionHandler)
    {
        // The callback is stored before sending because graphResult runs later and reaches it only
        // through this field; a second getMe before the reply overwrites it.
        meCompletionHandler = completionHandler;
        HTTPRequest request = new HTTPRequest(new Uri("https://graph.facebook.com/me?access_token="+LocalConnectionSettings.PROVIDER_TOKEN),
                                              HTTPMethods.Get, graphResult);
        request.DisableCache = true;
        request.Send();
    }

    public static void getFriends(System.Action<string, object> completionHandler)
    {
        friendCompletionHandler = completionHandler;
    }

    private static void graphResult(HTTPRequest request, HTTPResponse response)
    {
        Dictionary<string, object> dict = null;
        if (response != null)
            dict = JsonReader.Deserialize<Dictionary<string, object>>(response.DataAsText);

        // A missing response or an unparsable body leaves dict null and counts as an error, as
        // does a non-empty 'error' entry. The message is then the request's exception text or the
        // raw body.
        if (dict == null || (dict.ContainsKey("error") && dict["error"] != (object)string.Empty))
        {
            string error = dict == null ? request.Exception.Message : response.DataAsText;
            if (request.Uri.OriginalString.Contains("/me?"))
            {
                meCompletionHandler(error, null);
                meCompletionHandler = null;
            }
            else
            {
                friendCompletionHandler(error, null);
                friendCompletionHandler = null;
            }
        }
        else
        {
            // A successful body with an 'id' key is routed as the /me reply, e.g. {"id":"1"} goes
            // to the me callback; any other body goes to the friends callback.
            if (dict.ContainsKey("id"))
            {
                meCompletionHandler(null, JsonReader.Deserialize<object>(response.DataAsText));
                meCompletionHandler = null;
            }
            else
            {
                friendCompletionHandler(null, JsonReader.Deserialize<object>(response.DataAsText));
                friendCompletionHandler = null;
            }
        }
    }

    public static void loginWithReadPermissions(string[] permissions)
    {
    }

    public static void logout()
    {
    }

    public static string getAccessToken()
    {
        return string.Empty;
    }

    public static void showDialog(string method, Dictionary<string, string> data)
    {
    }

    public static void graphRequest(string path, string method, Dictionary<string, string> parameters)
    {
    }
}
