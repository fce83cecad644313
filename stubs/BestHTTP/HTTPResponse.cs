// Stand-in for BestHTTP's HTTPResponse: status, headers (names in any case) and body of an answer that
// HTTPRequest received through HttpClient.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace BestHTTP
{
	public class HTTPResponse
	{
		private readonly Dictionary<string, List<string>> headers;
		private readonly byte[] data;

		internal HTTPResponse(int statusCode, Dictionary<string, List<string>> headers, byte[] data)
		{
			this.StatusCode = statusCode;
			this.headers = headers;
			this.data = data;
		}

		public int StatusCode { get; private set; }

		/// <summary>
		/// The body as UTF-8 text.
		/// </summary>
		public string DataAsText
		{
			get { return data == null ? null : Encoding.UTF8.GetString(data, 0, data.Length); }
		}

		/// <summary>
		/// A new blank texture for the body's image; the image is not decoded.
		/// </summary>
		public Texture2D DataAsTexture2D
		{
			get { return data == null ? null : new Texture2D(0, 0); }
		}

		public bool HasHeader(string headerName)
		{
			return headers.ContainsKey(headerName);
		}

		/// <summary>
		/// The first value of the header, or null when the answer has none.
		/// </summary>
		public string GetFirstHeaderValue(string name)
		{
			List<string> values;
			if (!headers.TryGetValue(name, out values) || values.Count == 0)
			{
				return null;
			}
			return values[0];
		}
	}
}
