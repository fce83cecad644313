/*
 * Requests a named leaderboard from the remote server and hands back the parsed hall of fame
 * through callbacks. loadLeaderBoard keeps the handlers in fields and posts the encrypted
 * parameters to leaderboards/ plus the board name. hofResult later calls exactly one handler after
 * checking the network result, the status code and the response signature. clean runs after every
 * outcome, so one instance serves one pending request at a time.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using JsonFx;
using JsonFx.Json;
using BestHTTP;
using midavik;

public class HOF
{
    Action<remote.api.HallOfFame> _completionHandler;
    Action<string> _failHandler;

	public HOF()
	{
	}

    public void loadLeaderBoard(User user, string board, Action<remote.api.HallOfFame> completionHandler, Action<string> failHandler)
    {
        _completionHandler = completionHandler;
        _failHandler = failHandler;

        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("friends", RemoteSettings.PROVIDER_FRIENDS_ARRAY());
        _params.Add("instance_id", UnityEngine.SystemInfo.deviceUniqueIdentifier);
        _params.Add("version", Garravel.VersionInfo.GetDefaultVersionInfo().version);

        Uri url = new Uri(Encryptor.PROTOCOLL + Encryptor.REMOTE_DOMAIN + "leaderboards/" + board);

        var request = new HTTPRequest(url, HTTPMethods.Post, new Action<HTTPRequest, HTTPResponse>(hofResult));
        request.Credentials = new BestHTTP.Authentication.Credentials(Encryptor.REMOTE_ACCESS, "fb-" + user.facebook_id);
        // Uses the same envelope as the other remote calls: the JSON parameters encrypted into one
        // form field named encrypted.
        request.AddField("encrypted", Encryptor.Encrypt(JsonWriter.Serialize(_params)));

        request.Send();  
    }

    void hofResult(HTTPRequest request, HTTPResponse response)
    {
        if (response == null)
        {
            _failHandler("No network connection");
            clean();
            return;
        }

        if ((int)response.StatusCode >= 400)
        {
            string errorMessage = null;
            try
            {
                Dictionary<string, object> block = JsonReader.Deserialize<Dictionary<string, object>>(response.DataAsText);
                // A message value that isn't a string leaves errorMessage null, and the check
                // below then falls back to Server error plus the status number.
                if (block != null && block.ContainsKey("message"))
                    errorMessage = block["message"] as string;
                else if (block != null && block.ContainsKey("code"))
                    errorMessage = block["code"].ToString();
            }
            catch (Exception)
            {
            }
            if (errorMessage == null)
                errorMessage = "Server error " + (int)response.StatusCode;
            _failHandler(errorMessage);
            clean();
            return;
        }

        if (response.HasHeader("x-signature") == false || response.HasHeader("x-signature-timestamp") == false)
        {
            _failHandler("missing signature");
            clean();
            return;
        }

        string signature = response.GetFirstHeaderValue("x-signature");
        string timestamp = response.GetFirstHeaderValue("x-signature-timestamp");

        // Only a body whose timestamp-prefixed text matches the RSA signature is deserialized; any
        // other body is reported as unparsable.
        if (Encryptor.Verify(timestamp + response.DataAsText, signature))
        {
            _completionHandler(JsonReader.Deserialize<remote.api.HallOfFame>(response.DataAsText));
        }
        else
        {
            _failHandler("Unparsable data");
        }
        clean();
    }
    void clean()
    {
        _completionHandler = null;
        _failHandler = null;
    }
}
