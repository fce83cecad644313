using System;
using System.Reflection;
using Bridge;
using IxdaRen.System.Net.Sockets;

namespace IxdaRen.System.Net {
	/// <summary>
	/// The HTTP form of WebResponse, made by the request wrappers and by WebException.Response when
	/// the framework response is an HTTP one. It forwards to the same wrappedResponse.
	/// </summary>
	public class HttpWebResponse : WebResponse {
		public global::System.Net.HttpStatusCode StatusCode {
			get { return (global::System.Net.HttpStatusCode)InvokeInner(430, null); }
		}

		public string StatusDescription {
			get { return (string)InvokeInner(431, null); }
		}

		public string GetResponseHeader(string headerName) {
			return (string)InvokeInner(433, new object[] { headerName });
		}

		/// <summary>
		/// Left without a framework response until the creating code sets wrappedResponse.
		/// </summary>
		internal HttpWebResponse() {
		}

		private object InvokeInner(int methodIndex, object[] arguments) {
			try {
				return ReflectionCache.Methods[methodIndex].Invoke(this.wrappedResponse, arguments);
			} catch (TargetInvocationException e) {
				throw global::IxdaRen.System.Net.Sockets.NetworkStream.TranslateException(e);
			}
		}
	}
}
