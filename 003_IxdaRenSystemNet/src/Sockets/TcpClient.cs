using System;
using System.Reflection;
using Bridge;

namespace IxdaRen.System.Net.Sockets {
	/// <summary>
	/// Wraps a framework TCP client held in innerClient. The constructor connects, GetStream wraps
	/// the framework stream in this library's NetworkStream, and Close releases the connection.
	/// Framework socket and web errors surface as this library's exceptions.
	/// </summary>
	public class TcpClient : IWrapper {
		internal object innerClient;

		/// <summary>
		/// Connects to the given host and port; a refused connection throws this library's
		/// SocketException.
		/// </summary>
		public TcpClient(string hostname, int port) {
			try {
				this.innerClient = Activator.CreateInstance(ReflectionCache.Types[11], BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, new object[] { hostname, port }, null);
			} catch (TargetInvocationException e) {
				throw NetworkStream.TranslateException(e);
			}
		}

		/// <summary>
		/// Each call wraps the framework client's stream in a new NetworkStream; the framework
		/// returns the same stream each time, so the wrappers share it.
		/// </summary>
		public NetworkStream GetStream() {
			object innerStream = InvokeInner(53, null);
			NetworkStream stream = (NetworkStream)Activator.CreateInstance(typeof(NetworkStream), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, null, null);
			((IWrapper)stream).SetWrappedObject(innerStream);
			return stream;
		}

		/// <summary>
		/// Closes the framework client, and with it its stream and socket.
		/// </summary>
		public void Close() {
			InvokeInner(52, null);
		}

		internal TcpClient() {
		}

		void IWrapper.SetWrappedObject(object obj) {
			this.innerClient = obj;
		}

		object IWrapper.GetWrappedObject() {
			return this.innerClient;
		}

		private object InvokeInner(int methodIndex, object[] arguments) {
			try {
				return ReflectionCache.Methods[methodIndex].Invoke(this.innerClient, arguments);
			} catch (TargetInvocationException e) {
				throw NetworkStream.TranslateException(e);
			}
		}

	}
}
