/*
 * Downloads an image from a URL and assigns it to a UITexture when the response arrives. Failed
 * requests and containers that are already gone are silently skipped.
 */
using System;
using UnityEngine;
using BestHTTP;

public class SimpleRemoteTexture {

	public static void LoadSimpleRemoteTexture(UITexture container, string url)
	{
        HTTPRequest request = new HTTPRequest(new Uri(url), (req, resp) =>
        {
            if (resp != null)
            {
                if (container != null)
                {
                    container.mainTexture = resp.DataAsTexture2D;
                }
            }
        });

        request.MaxRedirects = 10;
        request.DisableCache = false;
        request.Send();
	}
}
