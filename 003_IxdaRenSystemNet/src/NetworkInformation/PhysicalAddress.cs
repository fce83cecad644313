/*
 * Wraps an object held in Handle and passes construction, parsing, equality, hashing, byte access
 * and string conversion to it through reflection entries looked up by index in
 * Bridge.ReflectionCache. An instance gets its wrapped object in one of two ways: the public
 * constructor builds it from the Types[28] entry, or Parse calls a static cached method and
 * attaches the result to an empty instance. Each reflective call that can fail catches
 * TargetInvocationException and converts the inner exception into this library's SocketException
 * or WebException when its exact type is Types[8] or Types[26].
 */
namespace IxdaRen.System.Net.NetworkInformation {
	public class PhysicalAddress : global::Bridge.IWrapper {
		/// <summary>
		/// Every member forwards to this object; instances made through the internal constructor
		/// hold null here until Parse or SetWrappedObject assigns it.
		/// </summary>
		internal object Handle;
		public PhysicalAddress(byte[] address) {
			try {
				global::System.Type nativeType = global::Bridge.ReflectionCache.Types[28];
				object[] arguments = new object[] { address };
				// NonPublic is included, so a non-public constructor that accepts the single
				// byte[] argument can also be bound.
				this.Handle = global::System.Activator.CreateInstance(nativeType, global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, arguments, null);
			}
			catch (global::System.Reflection.TargetInvocationException invocationException) {
				global::System.Exception inner = invocationException.InnerException;
				// The test compares exact runtime types, so a derived exception type is not
				// matched and is rethrown as is; the int read through Methods[216] becomes the
				// SocketException error code.
				if (inner.GetType() == global::Bridge.ReflectionCache.Types[8]) {
					int errorCode = (int)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
					IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
					global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
					throw socketException;
				}
				if (inner.GetType() == global::Bridge.ReflectionCache.Types[26]) {
					// The inner exception goes to the WebException constructor as null and is
					// attached afterwards through SetInnerException.
					WebResponse response = new WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.Methods[595].Invoke(inner, null) };
					WebExceptionStatus status = (WebExceptionStatus)global::Bridge.ReflectionCache.Methods[596].Invoke(inner, null);
					WebException webException = new WebException(inner.Message, null, status, response);
					global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
					throw webException;
				}
				throw inner;
			}
		}
		public static PhysicalAddress Parse(string address) {
			object[] arguments = new object[] { address };
			object nativeAddress;
			try {
				// The null target means Methods[625] is a static member; its result becomes the
				// new wrapper's Handle.
				nativeAddress = global::Bridge.ReflectionCache.Methods[625].Invoke(null, arguments);
			}
			catch (global::System.Reflection.TargetInvocationException invocationException) {
				global::System.Exception inner = invocationException.InnerException;
				if (inner.GetType() == global::Bridge.ReflectionCache.Types[8]) {
					int errorCode = (int)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
					IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
					global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
					throw socketException;
				}
				if (inner.GetType() == global::Bridge.ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.Methods[595].Invoke(inner, null) };
					WebExceptionStatus status = (WebExceptionStatus)global::Bridge.ReflectionCache.Methods[596].Invoke(inner, null);
					WebException webException = new WebException(inner.Message, null, status, response);
					global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
					throw webException;
				}
				throw inner;
			}
			// NonPublic lets Activator reach the internal parameterless constructor, which leaves
			// Handle null until the next line assigns it.
			PhysicalAddress result = (PhysicalAddress)global::System.Activator.CreateInstance(typeof(PhysicalAddress), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, null, null);
			result.Handle = nativeAddress;
			return result;
		}
		public override bool Equals(object comparand) {
			// Another IWrapper is unwrapped, so two wrappers compare by their wrapped objects; any
			// other argument, null included, reaches Handle.Equals unchanged.
			global::Bridge.IWrapper wrapper = comparand as global::Bridge.IWrapper;
			object other = wrapper != null ? wrapper.GetWrappedObject() : comparand;
			return this.Handle.Equals(other);
		}
		public override int GetHashCode() {
			// Hashing the wrapped object keeps it consistent with Equals; this method, Equals and
			// ToString all need a non-null Handle.
			return this.Handle.GetHashCode();
		}
		public byte[] GetAddressBytes() {
			try {
				return (byte[])global::Bridge.ReflectionCache.Methods[628].Invoke(this.Handle, null);
			}
			catch (global::System.Reflection.TargetInvocationException invocationException) {
				global::System.Exception inner = invocationException.InnerException;
				if (inner.GetType() == global::Bridge.ReflectionCache.Types[8]) {
					int errorCode = (int)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
					IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
					global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
					throw socketException;
				}
				if (inner.GetType() == global::Bridge.ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.Methods[595].Invoke(inner, null) };
					WebExceptionStatus status = (WebExceptionStatus)global::Bridge.ReflectionCache.Methods[596].Invoke(inner, null);
					WebException webException = new WebException(inner.Message, null, status, response);
					global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
					throw webException;
				}
				throw inner;
			}
		}
		public override string ToString() {
			return this.Handle.ToString();
		}
		internal PhysicalAddress() {
		}
		void global::Bridge.IWrapper.SetWrappedObject(object obj) {
			// Replaces the wrapped object without a type check; later forwarded calls assume obj
			// is an instance the cached methods accept.
			this.Handle = obj;
		}
		object global::Bridge.IWrapper.GetWrappedObject() {
			return this.Handle;
		}
	}
}
