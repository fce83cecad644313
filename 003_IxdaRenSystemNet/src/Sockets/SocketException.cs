using System;
using System.Reflection;
using Bridge;

namespace IxdaRen.System.Net.Sockets {
	/// <summary>
	/// The library's socket exception, standing for a framework SocketException held in
	/// NativeException. The wrappers build it from the framework exception's socket error number,
	/// and the code and message are read back from the framework object.
	/// </summary>
	public class SocketException : global::System.ComponentModel.Win32Exception, IWrapper {
		internal object NativeException;

		public SocketException() {
			this.NativeException = Activator.CreateInstance(ReflectionCache.Types[8], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
		}

		public SocketException(int errorCode) : base(errorCode) {
			this.NativeException = Activator.CreateInstance(ReflectionCache.Types[8], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { errorCode }, null);
		}

		/// <summary>
		/// The platform's own error number, as the framework exception reports it.
		/// </summary>
		public override int ErrorCode {
			get { return (int)ReflectionCache.Methods[217].Invoke(this.NativeException, null); }
		}

		/// <summary>
		/// Converted by number, so this library's SocketError keeps the framework's values.
		/// </summary>
		public SocketError SocketErrorCode {
			get { return (SocketError)Enum.ToObject(typeof(SocketError), ReflectionCache.Methods[216].Invoke(this.NativeException, null)); }
		}

		public override string Message {
			get { return (string)ReflectionCache.Methods[218].Invoke(this.NativeException, null); }
		}

		void IWrapper.SetWrappedObject(object obj) {
			this.NativeException = obj;
		}

		object IWrapper.GetWrappedObject() {
			return this.NativeException;
		}
	}
}
