/*
 * Wraps an object held in Handle that is built from a byte buffer or a string path, optionally
 * narrowed by offset and count and given an end-of-packet flag. Its Buffer, Count, EndOfPacket,
 * FilePath and Offset values are read by invoking getters cached in Bridge.ReflectionCache. Every
 * public constructor creates the wrapped object from the Types[5] entry through
 * Activator.CreateInstance and passes its parameters in declaration order. Each constructor and
 * getter catches TargetInvocationException and converts the inner exception into this library's
 * SocketException or WebException when its exact type is Types[8] or Types[26]; any other inner
 * exception is rethrown. The internal constructor and the IWrapper members let wrapper code create
 * an empty instance and then attach or read the wrapped object directly.
 */
namespace IxdaRen.System.Net.Sockets {
	public class SendPacketsElement : global::Bridge.IWrapper {
		/// <summary>
		/// Every getter reads from this object. A public constructor sets it; the internal
		/// constructor leaves it null. Invoking an instance getter with a null target throws
		/// TargetException, and the catch blocks here do not handle that exception.
		/// </summary>
		internal object Handle;
		public SendPacketsElement(byte[] buffer) {
			try {
				global::System.Type nativeType = global::Bridge.ReflectionCache.Types[5];
				object[] arguments = new object[] { buffer };
				// The binder matches the argument array against the wrapped type's constructors by
				// the runtime types of its elements. Binder failures such as
				// MissingMethodException are not TargetInvocationException, so they pass through
				// this catch unhandled.
				this.Handle = global::System.Activator.CreateInstance(nativeType, global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, arguments, null);
			}
			catch (global::System.Reflection.TargetInvocationException invocationException) {
				global::System.Exception inner = invocationException.InnerException;
				if (inner.GetType() == global::Bridge.ReflectionCache.Types[8]) {
					// For a Types[8] failure, the int returned by Methods[216] becomes the new
					// SocketException's error code. The original exception is then attached as its
					// inner exception, so its message and stack stay reachable.
					int errorCode = (int)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
					SocketException socketException = new SocketException(errorCode);
					global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
					throw socketException;
				}
				if (inner.GetType() == global::Bridge.ReflectionCache.Types[26]) {
					// A Types[26] failure becomes a WebException that keeps the inner message,
					// wraps the object returned by Methods[595] in a WebResponse, and casts the
					// Methods[596] result to WebExceptionStatus.
					WebResponse response = new WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.Methods[595].Invoke(inner, null) };
					WebExceptionStatus status = (WebExceptionStatus)global::Bridge.ReflectionCache.Methods[596].Invoke(inner, null);
					WebException webException = new WebException(inner.Message, null, status, response);
					global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
					throw webException;
				}
				// An exception with no library equivalent reaches the caller as the inner
				// exception, without the reflection wrapper around it.
				throw inner;
			}
		}
		public SendPacketsElement(byte[] buffer, int offset, int count) {
			try {
				global::System.Type nativeType = global::Bridge.ReflectionCache.Types[5];
				// offset and count are boxed as Int32, so the binder looks for a constructor
				// taking byte[], int, int in that order.
				object[] arguments = new object[] { buffer, offset, count };
				this.Handle = global::System.Activator.CreateInstance(nativeType, global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, arguments, null);
			}
			catch (global::System.Reflection.TargetInvocationException invocationException) {
				global::System.Exception inner = invocationException.InnerException;
				if (inner.GetType() == global::Bridge.ReflectionCache.Types[8]) {
					// This mapping is repeated in all six constructors and all five getters, so a
					// change to the exception translation has to be made in each copy.
					int errorCode = (int)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
					SocketException socketException = new SocketException(errorCode);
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
		public SendPacketsElement(byte[] buffer, int offset, int count, bool endOfPacket) {
			try {
				global::System.Type nativeType = global::Bridge.ReflectionCache.Types[5];
				// A fourth element, a boxed bool, selects a four-parameter constructor instead of
				// the three-parameter one bound by the previous overload.
				object[] arguments = new object[] { buffer, offset, count, endOfPacket };
				this.Handle = global::System.Activator.CreateInstance(nativeType, global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, arguments, null);
			}
			catch (global::System.Reflection.TargetInvocationException invocationException) {
				global::System.Exception inner = invocationException.InnerException;
				if (inner.GetType() == global::Bridge.ReflectionCache.Types[8]) {
					int errorCode = (int)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
					SocketException socketException = new SocketException(errorCode);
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
		public SendPacketsElement(string filepath) {
			try {
				global::System.Type nativeType = global::Bridge.ReflectionCache.Types[5];
				// A string argument, rather than byte[], makes the binder choose a constructor of
				// the Types[5] entry that takes a string.
				object[] arguments = new object[] { filepath };
				this.Handle = global::System.Activator.CreateInstance(nativeType, global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, arguments, null);
			}
			catch (global::System.Reflection.TargetInvocationException invocationException) {
				global::System.Exception inner = invocationException.InnerException;
				if (inner.GetType() == global::Bridge.ReflectionCache.Types[8]) {
					int errorCode = (int)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
					SocketException socketException = new SocketException(errorCode);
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
		public SendPacketsElement(string filepath, int offset, int count) {
			try {
				global::System.Type nativeType = global::Bridge.ReflectionCache.Types[5];
				// The order mirrors the byte[] overload with the string first; a reordered array
				// would bind to a different constructor or to none at all.
				object[] arguments = new object[] { filepath, offset, count };
				this.Handle = global::System.Activator.CreateInstance(nativeType, global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, arguments, null);
			}
			catch (global::System.Reflection.TargetInvocationException invocationException) {
				global::System.Exception inner = invocationException.InnerException;
				if (inner.GetType() == global::Bridge.ReflectionCache.Types[8]) {
					int errorCode = (int)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
					SocketException socketException = new SocketException(errorCode);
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
		public SendPacketsElement(string filepath, int offset, int count, bool endOfPacket) {
			try {
				global::System.Type nativeType = global::Bridge.ReflectionCache.Types[5];
				// This is the string counterpart of the four-argument byte[] overload, with
				// endOfPacket passed last as a boxed bool.
				object[] arguments = new object[] { filepath, offset, count, endOfPacket };
				this.Handle = global::System.Activator.CreateInstance(nativeType, global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, arguments, null);
			}
			catch (global::System.Reflection.TargetInvocationException invocationException) {
				global::System.Exception inner = invocationException.InnerException;
				if (inner.GetType() == global::Bridge.ReflectionCache.Types[8]) {
					int errorCode = (int)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
					SocketException socketException = new SocketException(errorCode);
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
		public byte[] Buffer {
			get {
				try {
					// The (byte[]) cast is a reference conversion, so a null result from
					// Methods[47] is returned as null rather than causing an error.
					return (byte[])global::Bridge.ReflectionCache.Methods[47].Invoke(this.Handle, null);
				}
				catch (global::System.Reflection.TargetInvocationException invocationException) {
					global::System.Exception inner = invocationException.InnerException;
					if (inner.GetType() == global::Bridge.ReflectionCache.Types[8]) {
						int errorCode = (int)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
						SocketException socketException = new SocketException(errorCode);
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
		}
		public int Count {
			get {
				try {
					// (int) unboxes the result, so Methods[48] must return a boxed Int32. A null
					// result throws NullReferenceException, which the TargetInvocationException
					// handler does not catch.
					return (int)global::Bridge.ReflectionCache.Methods[48].Invoke(this.Handle, null);
				}
				catch (global::System.Reflection.TargetInvocationException invocationException) {
					global::System.Exception inner = invocationException.InnerException;
					if (inner.GetType() == global::Bridge.ReflectionCache.Types[8]) {
						int errorCode = (int)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
						SocketException socketException = new SocketException(errorCode);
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
		}
		public bool EndOfPacket {
			get {
				try {
					// The same unboxing rule applies here: Methods[49] must return a boxed
					// Boolean, and a null result fails outside the handled exception type.
					return (bool)global::Bridge.ReflectionCache.Methods[49].Invoke(this.Handle, null);
				}
				catch (global::System.Reflection.TargetInvocationException invocationException) {
					global::System.Exception inner = invocationException.InnerException;
					if (inner.GetType() == global::Bridge.ReflectionCache.Types[8]) {
						int errorCode = (int)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
						SocketException socketException = new SocketException(errorCode);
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
		}
		public string FilePath {
			get {
				try {
					// A string cast passes null through, so this getter returns null whenever
					// Methods[50] does.
					return (string)global::Bridge.ReflectionCache.Methods[50].Invoke(this.Handle, null);
				}
				catch (global::System.Reflection.TargetInvocationException invocationException) {
					global::System.Exception inner = invocationException.InnerException;
					if (inner.GetType() == global::Bridge.ReflectionCache.Types[8]) {
						int errorCode = (int)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
						SocketException socketException = new SocketException(errorCode);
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
		}
		public int Offset {
			get {
				try {
					// Methods[51]'s result is unboxed the same way as Count's.
					return (int)global::Bridge.ReflectionCache.Methods[51].Invoke(this.Handle, null);
				}
				catch (global::System.Reflection.TargetInvocationException invocationException) {
					global::System.Exception inner = invocationException.InnerException;
					if (inner.GetType() == global::Bridge.ReflectionCache.Types[8]) {
						int errorCode = (int)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
						SocketException socketException = new SocketException(errorCode);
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
		}
		/// <summary>
		/// Creates an empty wrapper. SetWrappedObject must supply Handle before any getter is read.
		/// </summary>
		internal SendPacketsElement() {
		}
		void global::Bridge.IWrapper.SetWrappedObject(object obj) {
			// Replaces the wrapped object without checking its type, so the cached getters then
			// run against whatever obj is.
			this.Handle = obj;
		}
		object global::Bridge.IWrapper.GetWrappedObject() {
			// Returns the same object the getters read from, so other wrapper code can unwrap this
			// element.
			return this.Handle;
		}
	}
}
