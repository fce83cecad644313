using System;
using System.Reflection;
using Bridge;

namespace IxdaRen.System.Net.Sockets {
	/// <summary>
	/// Wraps a framework SocketAsyncEventArgs held in NativeArgs; the Socket *Async members hand
	/// the framework object to the framework socket.
	/// </summary>
	public class SocketAsyncEventArgs : IWrapper {
		internal object NativeArgs;

		public SocketAsyncEventArgs() {
			this.NativeArgs = Activator.CreateInstance(ReflectionCache.Types[6], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
		}

		void IWrapper.SetWrappedObject(object obj) {
			this.NativeArgs = obj;
		}

		object IWrapper.GetWrappedObject() {
			return this.NativeArgs;
		}
	}
}
