/*
 * Sends an energy contribution to the remote server and reports the parsed reply through
 * callbacks. contributeEnergy stores both handlers in fields and posts the encrypted JSON
 * parameters. contributeResult later calls exactly one handler, chosen by the network result, the
 * status code and the response signature. Every outcome ends with clean, so an instance serves one
 * request at a time, and calling contributeEnergy again before the reply arrives replaces the
 * handlers that reply will use.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using JsonFx;
using JsonFx.Json;
using BestHTTP;
using midavik;

public class Contribute
{
    Action<remote.api.Contribute> _completionHandler;
    Action<string> _failHandler;
    public Contribute()
    { 
    }

    public void contributeEnergy(User user, int totalEnergy, Action<remote.api.Contribute> completionHandler, Action<string> failHandler)
    {
        _completionHandler = completionHandler;
        _failHandler = failHandler;

        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("friends", RemoteSettings.PROVIDER_FRIENDS_ARRAY());
        _params.Add("energy", totalEnergy);
        _params.Add("player", RemoteSettings.PROVIDER_DATA);
        _params.Add("instance_id", UnityEngine.SystemInfo.deviceUniqueIdentifier);
        _params.Add("version", Garravel.VersionInfo.GetDefaultVersionInfo().version);

        Uri url = new Uri(Encryptor.PROTOCOLL + Encryptor.REMOTE_DOMAIN + "contributions/");

        var request = new HTTPRequest(url, HTTPMethods.Post, new Action<HTTPRequest, HTTPResponse>(contributeResult));
        // Basic credentials pair the shared access constant with "fb-" plus the user's Facebook id
        // as the password.
        request.Credentials = new BestHTTP.Authentication.Credentials(Encryptor.REMOTE_ACCESS, "fb-" + user.facebook_id);
        // The whole parameter set travels as one form field holding Encryptor.Encrypt output: the
        // IV, the RSA-wrapped AES key and the ciphertext, joined by colons.
        request.AddField("encrypted", Encryptor.Encrypt(JsonWriter.Serialize(_params)));

        request.Send();  
    }

    void contributeResult(HTTPRequest request, HTTPResponse response)
    {
        if (response == null)
        {
            _failHandler("No network connection");
            clean();
            return;
        }

        if ((int)response.StatusCode >= 400)
        {
            string error = "Server error " + (int)response.StatusCode;
            try
            {
                Dictionary<string, object> block = JsonReader.Deserialize<Dictionary<string, object>>(response.DataAsText);
                // The body's message wins over its code. If neither key exists, or the body isn't
                // JSON, the Server error text with the status number stays.
                if (block != null && block.ContainsKey("message")) error = block["message"] as string;
                else if (block != null && block.ContainsKey("code")) error = block["code"].ToString();
            }
            catch (Exception) { }
            _failHandler(error);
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

        // The server's signature covers the timestamp header joined to the raw body, so timestamp
        // 1700 with body {} is checked as 1700{}.
        if (Encryptor.Verify(timestamp + response.DataAsText, signature))
        {
            _completionHandler(JsonReader.Deserialize<remote.api.Contribute>(response.DataAsText));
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
