// Stand-in for BestHTTP's HTTPRequest (the plug-in's enums in 002_midavik/src/BestHTTP are the real ones):
// the request is sent for real through the framework's HttpClient, to this machine only (any other address
// fails before anything is sent, as on a device without a network), and its callback runs on the frame loop
// (from HTTPUpdateDelegator.Update) with the response, or with null and Exception set when it failed.
// Credentials go as basic auth; server certificates are not checked (the local server stand-in has a
// self-made one); redirects are followed up to MaxRedirects, keeping method and fields.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace BestHTTP
{
	public sealed class HTTPRequest
	{
		private static readonly HttpClient client = new HttpClient(new SocketsHttpHandler
		{
			AllowAutoRedirect = false,
			UseCookies = false,
			AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate,
			ConnectTimeout = TimeSpan.FromSeconds(20),
			UseProxy = false,
			ConnectCallback = UnityEngine.Engine.ConnectOnThisMachine,
			SslOptions = { RemoteCertificateValidationCallback = delegate { return true; } }
		}) { Timeout = TimeSpan.FromSeconds(60) };

		private readonly HTTPMethods methodType;
		private readonly Action<HTTPRequest, HTTPResponse> callback;
		private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		private HTTPResponse response;

		public Uri Uri { get; private set; }

		/// <summary>
		/// Kept for the caller; the stand-in has no cache, so every request goes to the server.
		/// </summary>
		public bool DisableCache { get; set; }

		public int MaxRedirects { get; set; }

		public Authentication.Credentials Credentials { get; set; }

		/// <summary>
		/// What went wrong when the callback got a null response.
		/// </summary>
		public Exception Exception { get; private set; }

		public HTTPRequest(Uri uri, Action<HTTPRequest, HTTPResponse> callback)
			: this(uri, HTTPMethods.Get, callback)
		{
		}

		public HTTPRequest(Uri uri, HTTPMethods methodType, Action<HTTPRequest, HTTPResponse> callback)
		{
			this.Uri = uri;
			this.methodType = methodType;
			this.callback = callback;
			this.MaxRedirects = int.MaxValue;
		}

		/// <summary>
		/// A form field, sent url-encoded in the body.
		/// </summary>
		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public HTTPRequest Send()
		{
			HTTPUpdateDelegator.CheckInstance();
			var finished = HTTPUpdateDelegator.Finished;
			Task.Run(async () =>
			{
				try
				{
					response = await Process();
				}
				catch (Exception ex)
				{
					Exception = ex;
					response = null;
				}
				finished.Enqueue(this);
			});
			return this;
		}

		private async Task<HTTPResponse> Process()
		{
			Uri current = Uri;
			for (int redirects = 0; ; redirects++)
			{
				using (HttpRequestMessage message = BuildMessage(current))
				using (HttpResponseMessage answer = await client.SendAsync(message))
				{
					int status = (int)answer.StatusCode;
					bool redirect = status == 301 || status == 302 || status == 303 || status == 307 || status == 308;
					if (redirect && answer.Headers.Location != null && redirects < MaxRedirects)
					{
						current = answer.Headers.Location.IsAbsoluteUri ? answer.Headers.Location : new Uri(current, answer.Headers.Location);
						continue;
					}
					var headers = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
					foreach (var header in answer.Headers)
					{
						headers[header.Key] = new List<string>(header.Value);
					}
					foreach (var header in answer.Content.Headers)
					{
						headers[header.Key] = new List<string>(header.Value);
					}
					byte[] data = await answer.Content.ReadAsByteArrayAsync();
					return new HTTPResponse(status, headers, data);
				}
			}
		}

		private HttpRequestMessage BuildMessage(Uri target)
		{
			var message = new HttpRequestMessage(new HttpMethod(methodType.ToString().ToUpperInvariant()), target);
			if (Credentials != null)
			{
				string pair = Credentials.UserName + ":" + Credentials.Password;
				message.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(pair)));
			}
			if (fields.Count > 0)
			{
				message.Content = new FormUrlEncodedContent(fields);
			}
			return message;
		}

		internal void CallCallback()
		{
			try
			{
				if (callback != null)
				{
					callback(this, response);
				}
			}
			catch (Exception ex)
			{
				UnityEngine.Debug.LogException(ex);
			}
		}
	}
}
