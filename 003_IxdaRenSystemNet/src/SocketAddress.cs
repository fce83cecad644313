/*
 * Wraps an object of a type taken from ReflectionCache, creating it and reaching its members only
 * through cached reflection handles, so callers get a typed SocketAddress API. Both constructors,
 * Size and both indexer accessors route TargetInvocationException through the same translation.
 * The unwrapped inner exception becomes this namespace's SocketException or WebException when its
 * type matches one of two cached types, and is otherwise rethrown as is. Text, equality and
 * hashing all delegate to the wrapped object, and IWrapper lets other code read or attach that
 * object.
 */
using System;
using Bridge;
using IxdaRen.System.Net.Sockets;

namespace IxdaRen.System.Net {
	/// <summary>
	/// A wrapper around System.Net.SocketAddress, accessed through reflection, that is type-compatible with 
	/// existing .NET sockets code.
	/// </summary>
	/// <seealso cref="global::System.Net.SocketAddress"/>
	public class SocketAddress : IWrapper {
		/// <summary>
		/// Holds the reflected object that every member forwards to; it is set by the public
		/// constructors or later through IWrapper.SetWrappedObject.
		/// </summary>
		internal object Instance;

		public SocketAddress(AddressFamily family, int size) {
			try {
				// The family is converted with Enum.ToObject to the cached enum type, so the
				// reflected constructor receives its own enum type with the same underlying value;
				// NonPublic in the binding flags lets a non-public constructor match too.
				Instance = global::System.Activator.CreateInstance(
						ReflectionCache.Types[22],
					global::System.Reflection.BindingFlags.Public |
					global::System.Reflection.BindingFlags.NonPublic |
					global::System.Reflection.BindingFlags.Instance,

					null, new object[] { global::System.Enum.ToObject(ReflectionCache.EnumTypes[0], family), size}, null);
			} catch (global::System.Reflection.TargetInvocationException exc) {
				// Reflection wraps anything the target constructor throws in
				// TargetInvocationException, so the real exception is taken from InnerException
				// before translation.
				Exception inner = exc.InnerException;
				if (inner.GetType() == ReflectionCache.Types[8]) {
					// The error code is read from the inner exception by a cached method and
					// passed to this namespace's SocketException, and the original is attached as
					// its inner exception.
					int errorCode =
						(int)ReflectionCache.Methods[216].Invoke(inner, null);
					SocketException sockExc = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(sockExc, inner);
					throw sockExc;
				}
				if (inner.GetType() == ReflectionCache.Types[26]) {
					// The response returned by one cached method is wrapped in this namespace's
					// WebResponse, and the status is cast from another cached method's result, so
					// the rethrown WebException carries the original's message, status and
					// response.
					WebResponse OPV_response =
						new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(inner, null) };

					WebExceptionStatus OPV_status =
						(WebExceptionStatus)ReflectionCache.Methods[596].Invoke(inner, null);

					WebException webExc =
						new WebException(inner.Message, null, OPV_status, OPV_response);
					ExceptionExtensions.SetInnerException(webExc, inner);
					throw webExc;
				}
				// An exception of any other type is rethrown without translation.
				throw inner;
			}
		}
		/// <summary>
		/// Same creation and exception translation as the two-argument constructor, but only the
		/// family is passed, so the reflected type's single-argument constructor is chosen.
		/// </summary>
		public SocketAddress(AddressFamily family) {
			try {
				Instance = global::System.Activator.CreateInstance(
						ReflectionCache.Types[22],
					global::System.Reflection.BindingFlags.Public |
					global::System.Reflection.BindingFlags.NonPublic |
					global::System.Reflection.BindingFlags.Instance,

					null, new object[] { global::System.Enum.ToObject(ReflectionCache.EnumTypes[0], family) }, null);
			} catch (global::System.Reflection.TargetInvocationException exc) {
				Exception inner = exc.InnerException;
				if (inner.GetType() == ReflectionCache.Types[8]) {
					int errorCode =
						(int)ReflectionCache.Methods[216].Invoke(inner, null);
					SocketException sockExc = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(sockExc, inner);
					throw sockExc;
				}
				if (inner.GetType() == ReflectionCache.Types[26]) {
					WebResponse OPV_response =
						new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(inner, null) };

					WebExceptionStatus OPV_status =
						(WebExceptionStatus)ReflectionCache.Methods[596].Invoke(inner, null);

					WebException webExc =
						new WebException(inner.Message, null, OPV_status, OPV_response);
					ExceptionExtensions.SetInnerException(webExc, inner);
					throw webExc;
				}
				throw inner;
			}
		}
		public AddressFamily Family {
			get {
				object[] OPV_args = null;

				// The reflected result is converted by underlying value, so a returned value of 2
				// becomes (AddressFamily)2; with no try block here, a TargetInvocationException
				// from the call reaches the caller untranslated.
				AddressFamily OPV_retVal = 
					(AddressFamily)global::System.Enum.ToObject(typeof(AddressFamily), ReflectionCache.Methods[522].Invoke(Instance, OPV_args));
				return OPV_retVal;
			}
		}
		public int Size {
			get {
				// int Size { get; }
				
				object[] OPV_args = null;

				try {
					// The cast unboxes the reflected result, so that result must be a boxed int.
					return (int)ReflectionCache.Methods[523].Invoke(Instance, OPV_args);
				} catch (global::System.Reflection.TargetInvocationException exc) {
					Exception inner = exc.InnerException;
					if (inner.GetType() == ReflectionCache.Types[8]) {
						int errorCode =
							(int)ReflectionCache.Methods[216].Invoke(inner, null);
						SocketException sockExc = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(sockExc, inner);
						throw sockExc;
					}
					if (inner.GetType() == ReflectionCache.Types[26]) {
						WebResponse OPV_response =
							new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(inner, null) };

						WebExceptionStatus OPV_status =
							(WebExceptionStatus)ReflectionCache.Methods[596].Invoke(inner, null);

						WebException webExc =
							new WebException(inner.Message, null, OPV_status, OPV_response);
						ExceptionExtensions.SetInnerException(webExc, inner);
						throw webExc;
					}
					throw inner;
				}
			}
		}
		public byte this[int offset] {
			get {
				// byte this[int offset] { get; set; }
				
				object[] OPV_args = new object[] {
					offset
				};

				try {
					// The offset is boxed into the argument array and forwarded; any check on it
					// happens in the reflected getter, and what that getter throws comes back
					// through the translation below.
					return (byte)ReflectionCache.Methods[524].Invoke(Instance, OPV_args);
				} catch (global::System.Reflection.TargetInvocationException exc) {
					Exception inner = exc.InnerException;
					if (inner.GetType() == ReflectionCache.Types[8]) {
						int errorCode =
							(int)ReflectionCache.Methods[216].Invoke(inner, null);
						SocketException sockExc = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(sockExc, inner);
						throw sockExc;
					}
					if (inner.GetType() == ReflectionCache.Types[26]) {
						WebResponse OPV_response =
							new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(inner, null) };

						WebExceptionStatus OPV_status =
							(WebExceptionStatus)ReflectionCache.Methods[596].Invoke(inner, null);

						WebException webExc =
							new WebException(inner.Message, null, OPV_status, OPV_response);
						ExceptionExtensions.SetInnerException(webExc, inner);
						throw webExc;
					}
					throw inner;
				}
			}
			set {
				// byte this[int offset] { get; set; }
				
				object[] OPV_args = new object[] {
					offset,
					value
				};

				try {
					// The arguments go in the order offset, then value, which is how an indexer
					// setter takes them when invoked through reflection.
					ReflectionCache.Methods[525].Invoke(Instance, OPV_args);
				} catch (global::System.Reflection.TargetInvocationException exc) {
					Exception inner = exc.InnerException;
					if (inner.GetType() == ReflectionCache.Types[8]) {
						int errorCode =
							(int)ReflectionCache.Methods[216].Invoke(inner, null);
						SocketException sockExc = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(sockExc, inner);
						throw sockExc;
					}
					if (inner.GetType() == ReflectionCache.Types[26]) {
						WebResponse OPV_response =
							new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(inner, null) };

						WebExceptionStatus OPV_status =
							(WebExceptionStatus)ReflectionCache.Methods[596].Invoke(inner, null);

						WebException webExc =
							new WebException(inner.Message, null, OPV_status, OPV_response);
						ExceptionExtensions.SetInnerException(webExc, inner);
						throw webExc;
					}
					throw inner;
				}
			}
		}
		public override String ToString() {
			return Instance.ToString();
		}
		public override bool Equals(object obj) {
			// Another wrapper is unwrapped first, so two wrappers around equal objects compare
			// equal, and a wrapper also equals the raw object it holds.
			object OPV_tmp = obj is IWrapper ? (obj as IWrapper).GetWrappedObject() : obj;
			return Instance.Equals(OPV_tmp);
		}
		public override int GetHashCode() {
			// Delegating to the wrapped object keeps the hash consistent with Equals, which
			// compares that same object.
			return Instance.GetHashCode();
		}
		/// <summary>
		/// Used when the instance is attached afterwards through IWrapper.SetWrappedObject; until then
		/// Instance is null and every member throws.
		/// </summary>
		internal SocketAddress() { }

		void IWrapper.SetWrappedObject(object socket) {
			// The object is stored without a type check, and later members invoke cached methods
			// on whatever is stored here.
			this.Instance = socket;
		}
		object IWrapper.GetWrappedObject() {
			return this.Instance;
		}
	}
}
