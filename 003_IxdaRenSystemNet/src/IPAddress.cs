using System;
using System.Reflection;
using Bridge;
using IxdaRen.System.Net.Sockets;

namespace IxdaRen.System.Net {
	/// <summary>
	/// Wraps a framework IP address held in NativeObject; every member forwards through the cached
	/// reflection handles and maps the framework's socket and web errors to this library's types.
	/// </summary>
	public class IPAddress : IWrapper {
		internal object NativeObject;

		public IPAddress(byte[] address) {
			try {
				this.NativeObject = Activator.CreateInstance(ReflectionCache.Types[16], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { address }, null);
			} catch (TargetInvocationException e) {
				throw global::IxdaRen.System.Net.Sockets.NetworkStream.TranslateException(e);
			}
		}

		public static IPAddress Parse(string ipString) {
			IPAddress address = (IPAddress)Activator.CreateInstance(typeof(IPAddress), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
			address.NativeObject = InvokeStatic(526, new object[] { ipString });
			return address;
		}

		public static bool IsLoopback(IPAddress address) {
			return (bool)InvokeStatic(529, new object[] { address.NativeObject });
		}

		/// <summary>
		/// Converted by number, so this library's AddressFamily keeps the framework's values.
		/// </summary>
		public AddressFamily AddressFamily {
			get { return (AddressFamily)Enum.ToObject(typeof(AddressFamily), InvokeInner(527, null)); }
		}

		public byte[] GetAddressBytes() {
			return (byte[])InvokeInner(528, null);
		}

		public override string ToString() {
			return this.NativeObject.ToString();
		}

		/// <summary>
		/// Wrappers are unwrapped first, so an address equals another wrapper around an equal
		/// framework address and the framework address itself.
		/// </summary>
		public override bool Equals(object comparand) {
			object other = comparand is IWrapper ? ((IWrapper)comparand).GetWrappedObject() : comparand;
			return this.NativeObject.Equals(other);
		}

		public override int GetHashCode() {
			return this.NativeObject.GetHashCode();
		}

		/// <summary>
		/// Used through reflection by the code that wraps framework results; NativeObject stays null
		/// until it is assigned.
		/// </summary>
		internal IPAddress() {
		}

		void IWrapper.SetWrappedObject(object obj) {
			this.NativeObject = obj;
		}

		object IWrapper.GetWrappedObject() {
			return this.NativeObject;
		}

		private object InvokeInner(int methodIndex, object[] arguments) {
			try {
				return ReflectionCache.Methods[methodIndex].Invoke(this.NativeObject, arguments);
			} catch (TargetInvocationException e) {
				throw global::IxdaRen.System.Net.Sockets.NetworkStream.TranslateException(e);
			}
		}

		private static object InvokeStatic(int methodIndex, object[] arguments) {
			try {
				return ReflectionCache.Methods[methodIndex].Invoke(null, arguments);
			} catch (TargetInvocationException e) {
				throw global::IxdaRen.System.Net.Sockets.NetworkStream.TranslateException(e);
			}
		}

	}
}
