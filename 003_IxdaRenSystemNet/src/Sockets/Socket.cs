/*
 * Wraps a platform System.Net.Sockets.Socket that is held as an untyped object, and forwards
 * constructors, properties and methods to it through reflection. Library enums are converted to
 * platform enums by numeric value, and library wrappers such as endpoints, addresses, event args
 * and linger options are unwrapped to the platform objects they hold. Results come back the other
 * way: platform sockets, endpoints, linger options, socket information and packet information are
 * placed in new wrapper instances built through parameterless constructors, public or not. Out and
 * ref values travel through the reflection argument array, which is read back after Invoke
 * returns. Most members turn a platform failure into a library SocketException or WebException
 * when the inner exception's exact type is the platform counterpart, and otherwise rethrow the
 * inner exception itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Bridge;

namespace IxdaRen.System.Net.Sockets {
	/// <summary>
	/// Implements IWrapper so other library wrappers can take the platform socket out through
	/// GetWrappedObject or install one through SetWrappedObject. One field serves both of these and
	/// every forwarding member. Begin and End pairs hand the platform IAsyncResult back and forth
	/// unchanged, so an End call belongs on the wrapper whose Begin produced the result. Disposal
	/// goes to the platform object in two separate ways: IDisposable.Dispose calls its public
	/// Dispose, and the protected Dispose(bool) reaches the platform's non-public overload by
	/// reflection.
	/// </summary>
	public class Socket : IDisposable, IWrapper {
		/// <summary>
		/// The wrapped platform socket, typed as object so every access goes through reflection. It
		/// stays null after the internal parameterless constructor until Accept, EndAccept or
		/// SetWrappedObject assigns it. Every member except IDisposable.Dispose dereferences it
		/// without a check.
		/// </summary>
		internal object NativeSocket;
		/// <summary>
		/// Rebuilds a platform socket from duplicated socket information, such as the value
		/// DuplicateAndClose returns. The platform SocketInformation held inside the library
		/// wrapper is what the platform constructor receives. Activator runs the constructor
		/// through reflection, so a platform failure arrives as a TargetInvocationException, which
		/// the catch block translates. A null socketInformation throws NullReferenceException on
		/// the cast-and-call before any platform code runs, so the translation block never sees it.
		/// </summary>
		public Socket(SocketInformation socketInformation) {
			try {
				// The binding flags admit non-public constructors as well as public ones. The
				// single-element argument array lets CreateInstance pick the platform constructor
				// whose one parameter accepts the unwrapped object.
				NativeSocket = Activator.CreateInstance(typeof(global::System.Net.Sockets.Socket), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] {((IWrapper)socketInformation).GetWrappedObject()}, null);
			} catch (TargetInvocationException ex) {
				// Reflection wraps whatever the constructor threw. The real failure is
				// InnerException, and the checks below classify that object, not the reflection
				// wrapper.
				Exception innerException = ex.InnerException;
				
				// The test compares exact runtime types. A class derived from the platform
				// SocketException therefore fails this test, fails the WebException test too, and
				// reaches the final rethrow unchanged.
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					// SocketErrorCode is the platform SocketError enum, and the cast to int keeps
					// its numeric value. A platform error whose code has value n becomes a library
					// SocketException built from the same n; only that number crosses over.
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					// Attaching the platform exception as InnerException keeps its message, native
					// error code and stack trace available to whoever catches the library
					// exception.
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				// The same exact-type rule applies here. This translation block appears in the
				// same form in the reflective members of the class, so it is present in the
				// constructor too, whatever the constructor is able to throw.
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					// The platform response, which may be null, goes into a new library
					// WebResponse through its wrappedResponse field. The library exception can
					// then expose the response without anything being copied out of it.
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					// Status is converted by numeric value: the platform WebExceptionStatus member
					// with value n becomes the library member with value n. The two enums must
					// keep matching numbers for the translated status to mean the same thing.
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					// The inner-exception argument is null at construction. ExceptionExtensions
					// fills it on the next line, after the message and status are already in
					// place.
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				// Any other exception type leaves as the inner exception object itself rather than
				// the reflection wrapper, so callers see the type the platform threw.
				throw innerException;
			}
		}

		/// <summary>
		/// Creates a new platform socket from three library enums. Enum.ToObject converts each enum
		/// by numeric value into its platform counterpart before the call, so a library
		/// AddressFamily whose underlying number is n becomes the platform AddressFamily numbered
		/// n. The three converted values are placed in the order of the platform constructor's
		/// parameters, and that order is how CreateInstance finds the overload.
		/// </summary>
		public Socket(AddressFamily family, SocketType type, ProtocolType proto) {
			try {
				// Boxed platform enum values are required because CreateInstance matches
				// constructor parameters against the runtime types of the arguments. The library
				// enum types would not convert to the platform parameter types, so no constructor
				// would match.
				NativeSocket = Activator.CreateInstance(typeof(global::System.Net.Sockets.Socket), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] {global::System.Enum.ToObject(typeof(global::System.Net.Sockets.AddressFamily), family), global::System.Enum.ToObject(typeof(global::System.Net.Sockets.SocketType), type), global::System.Enum.ToObject(typeof(global::System.Net.Sockets.ProtocolType), proto)}, null);
			} catch (TargetInvocationException ex) {
				// A platform failure, for example an unsupported combination of family, type and
				// protocol, arrives here wrapped by reflection. Its InnerException carries the
				// socket error code that the next lines translate.
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					// For example, a platform exception whose SocketErrorCode has value n yields
					// new SocketException(n). Only the number is carried into the library
					// exception; the platform object goes along as its InnerException.
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				// An exception that is neither the platform SocketException nor the platform
				// WebException leaves the constructor as the original object.
				throw innerException;
			}
		}

		/// <summary>
		/// Reads the platform Available count. The property is looked up by name on the runtime
		/// type of the held socket, and its getter is invoked. The result is unboxed straight to
		/// int, the type of the platform property. The lookup runs on every read, so nothing is
		/// cached between calls.
		/// </summary>
		public int Available {
			get {			
				object[] callParameters = null;
				
				try {
					// GetGetMethod(true) returns the getter even when it is not public. A null
					// argument array is what Invoke accepts for a call that takes no arguments.
					return (int)NativeSocket.GetType().GetProperty("Available").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					// Getter failures go through the same exact-type classification as the
					// constructors, so a socket error read here becomes a library SocketException
					// carrying the same number.
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					// Rethrowing the inner exception instead of ex means callers see the
					// platform's own exception type, not the reflection wrapper.
					throw innerException;
				}
			}
		}

		/// <summary>
		/// Gets or sets the platform DontFragment flag. Both accessors resolve the property by name
		/// on each access. The setter boxes the bool into a one-element argument array, which is
		/// the form Invoke needs for a single-parameter setter. When the platform rejects the
		/// option, the failure goes through the same translation block.
		/// </summary>
		public bool DontFragment {
			get {			
				object[] callParameters = null;
				
				try {
					return (bool)NativeSocket.GetType().GetProperty("DontFragment").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			} set {			
				// The value is boxed here, and Invoke unboxes it into the platform setter's bool
				// parameter.
				object[] callParameters = new object[] {value};
				
				try {
					// GetSetMethod(true) finds the setter even if it is non-public. The platform
					// setter returns nothing, so the result of Invoke is discarded.
					NativeSocket.GetType().GetProperty("DontFragment").GetSetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			}
		}

		/// <summary>
		/// Gets or sets the platform EnableBroadcast flag with the same reflective getter and
		/// setter pattern. Each access is an independent call on the held object, so a get right
		/// after a set reads whatever the platform socket now reports, not a copy kept by this
		/// wrapper.
		/// </summary>
		public bool EnableBroadcast {
			get {			
				object[] callParameters = null;
				
				try {
					return (bool)NativeSocket.GetType().GetProperty("EnableBroadcast").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			} set {			
				object[] callParameters = new object[] {value};
				
				try {
					// The boxed bool from the argument array is delivered to the platform setter.
					// Any platform refusal is classified by the catch below in the same way as a
					// refusal from the getter.
					NativeSocket.GetType().GetProperty("EnableBroadcast").GetSetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			}
		}

		/// <summary>
		/// Gets or sets the platform ExclusiveAddressUse flag. The wrapper adds no checks on when
		/// the flag may be changed. Whatever the platform throws for a set at the wrong moment in
		/// the socket's life surfaces through the translation block or the final rethrow.
		/// </summary>
		public bool ExclusiveAddressUse {
			get {			
				object[] callParameters = null;
				
				try {
					return (bool)NativeSocket.GetType().GetProperty("ExclusiveAddressUse").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			} set {			
				object[] callParameters = new object[] {value};
				
				try {
					NativeSocket.GetType().GetProperty("ExclusiveAddressUse").GetSetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			}
		}

		/// <summary>
		/// Read-only pass-through of the platform IsBound flag. Bind on this wrapper and any
		/// platform operation that binds implicitly both act on the same held object, so either one
		/// is reflected here.
		/// </summary>
		public bool IsBound {
			get {			
				object[] callParameters = null;
				
				try {
					return (bool)NativeSocket.GetType().GetProperty("IsBound").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			}
		}

		/// <summary>
		/// Bridges the platform LingerOption and the library LingerOption. The getter fetches the
		/// platform object and places it inside a new library wrapper. The setter takes the
		/// platform object out of the supplied wrapper and assigns that. No copy is made in either
		/// direction; the library wrapper holds the very object the platform getter returned.
		/// </summary>
		public LingerOption LingerState {
			get {			
				object[] callParameters = null;
				// Declared outside the try block so that the value is still in scope after the
				// call succeeds, where it is wrapped.
				object innerReturnValue;
				
				try {
					innerReturnValue = NativeSocket.GetType().GetProperty("LingerState").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
				// The library LingerOption is created through its parameterless constructor,
				// public or not, and only then receives the platform value through IWrapper. No
				// null check comes before SetWrappedObject, so a null platform value would be
				// stored as it is.
				LingerOption returnValue = (LingerOption)Activator.CreateInstance(typeof(LingerOption), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
				((IWrapper)returnValue).SetWrappedObject(innerReturnValue);
				return (LingerOption)returnValue;
			} set {			
				// A null value throws NullReferenceException at this call, before the platform
				// setter is reached. The object held inside the wrapper is what the platform
				// setter receives.
				object innerObjectPassed = ((IWrapper)value).GetWrappedObject();				
				object[] callParameters = new object[] {innerObjectPassed};
				
				try {
					NativeSocket.GetType().GetProperty("LingerState").GetSetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			}
		}

		/// <summary>
		/// Gets or sets the platform MulticastLoopback flag through the reflective getter and
		/// setter. Values cross as boxed bools, and errors are translated in the same way as for
		/// the other flag properties.
		/// </summary>
		public bool MulticastLoopback {
			get {			
				object[] callParameters = null;
				
				try {
					return (bool)NativeSocket.GetType().GetProperty("MulticastLoopback").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			} set {			
				object[] callParameters = new object[] {value};
				
				try {
					// The setter call has no result, and success leaves nothing to read back; only
					// a thrown exception reports a problem.
					NativeSocket.GetType().GetProperty("MulticastLoopback").GetSetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			}
		}

		/// <summary>
		/// Gets or sets UseOnlyOverlappedIO by name on the held object's runtime type. As with
		/// every instance property here, the name is resolved at run time, so the property only has
		/// to exist on that runtime type and is not bound at compile time.
		/// </summary>
		public bool UseOnlyOverlappedIO {
			get {			
				object[] callParameters = null;
				
				try {
					return (bool)NativeSocket.GetType().GetProperty("UseOnlyOverlappedIO").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			} set {			
				object[] callParameters = new object[] {value};
				
				try {
					NativeSocket.GetType().GetProperty("UseOnlyOverlappedIO").GetSetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			}
		}

		/// <summary>
		/// Returns the platform socket's native handle as an IntPtr unboxed from the reflective
		/// getter's result. It is the same handle the platform object owns, so it is meaningful
		/// only while that object remains open.
		/// </summary>
		public IntPtr Handle {
			get {			
				object[] callParameters = null;
				
				try {
					return (IntPtr)NativeSocket.GetType().GetProperty("Handle").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			}
		}

		/// <summary>
		/// Maps the platform local endpoint to a library endpoint. A null from the platform returns
		/// null. A platform value whose exact type is IPEndPoint gets the library IPEndPoint
		/// wrapper. Any other type, including classes derived from IPEndPoint, falls through to the
		/// plain library EndPoint wrapper. Both wrappers hold the platform object through
		/// NativeObject.
		/// </summary>
		public EndPoint LocalEndPoint {
			get {			
				object[] callParameters = null;
				object innerReturnValue;
				
				try {
					innerReturnValue = NativeSocket.GetType().GetProperty("LocalEndPoint").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
				// Null is returned directly, so no empty wrapper is ever handed out for a missing
				// endpoint.
				if (innerReturnValue == null) {
					return null;
				}
				// The comparison is on the exact type. For example, a platform IPEndPoint produces
				// a library IPEndPoint whose NativeObject is that same instance, while a subclass
				// of it produces a plain EndPoint.
				if (innerReturnValue.GetType() == typeof(global::System.Net.IPEndPoint)) {
					IPEndPoint ipEndPoint = (IPEndPoint)Activator.CreateInstance(typeof(IPEndPoint), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
					ipEndPoint.NativeObject = innerReturnValue;
					return (IPEndPoint)ipEndPoint;
				}
				// Fallback for every other platform endpoint type. The library EndPoint is built
				// through its parameterless constructor, public or not, and is then given the
				// platform object.
				EndPoint returnValue = (EndPoint)Activator.CreateInstance(typeof(EndPoint), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
				returnValue.NativeObject = innerReturnValue;
				return (EndPoint)returnValue;
			}
		}

		/// <summary>
		/// Reads the platform SocketType and converts it by numeric value to the library enum.
		/// Unlike most members, this getter has no try block around the reflective call, so a
		/// platform failure reaches the caller still wrapped in TargetInvocationException rather
		/// than as a library SocketException.
		/// </summary>
		public SocketType SocketType {
			get {			
				object[] callParameters = null;
				
				// Enum.ToObject maps by number: a platform SocketType with value n becomes the
				// library SocketType with value n, whether or not the library enum names that
				// number.
				SocketType returnValue = (SocketType)Enum.ToObject(typeof(SocketType), NativeSocket.GetType().GetProperty("SocketType").GetGetMethod(true).Invoke(NativeSocket, callParameters));
				return returnValue;
			}
		}

		/// <summary>
		/// Gets or sets the platform send timeout as an int, boxed on the way in and unboxed on the
		/// way out. Any value, zero or negative included, goes straight to the platform, which
		/// applies its own rules to it.
		/// </summary>
		public int SendTimeout {
			get {			
				object[] callParameters = null;
				
				try {
					return (int)NativeSocket.GetType().GetProperty("SendTimeout").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			} set {			
				object[] callParameters = new object[] {value};
				
				try {
					// The boxed int is delivered unchanged to the platform setter; a rejection
					// from the platform comes back through the catch below.
					NativeSocket.GetType().GetProperty("SendTimeout").GetSetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			}
		}

		/// <summary>
		/// Receive-side counterpart of SendTimeout, with the same reflective get and set. The two
		/// are independent platform properties, so setting one leaves the other as it was.
		/// </summary>
		public int ReceiveTimeout {
			get {			
				object[] callParameters = null;
				
				try {
					return (int)NativeSocket.GetType().GetProperty("ReceiveTimeout").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			} set {			
				object[] callParameters = new object[] {value};
				
				try {
					NativeSocket.GetType().GetProperty("ReceiveTimeout").GetSetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			}
		}

		/// <summary>
		/// Static pass-through to the platform's SupportsIPv4. No held socket is involved and no
		/// reflection is used, so any exception arrives unwrapped and is classified directly,
		/// without going through InnerException.
		/// </summary>
		public static bool SupportsIPv4 {
			get {			
				try {
					return global::System.Net.Sockets.Socket.SupportsIPv4;
				} catch (Exception ex) {
					// Here the caught exception is the platform's own, so its type is tested
					// directly. The exact-type rule still applies.
					if (ex.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)ex).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, ex);
						throw customException; 
					}
					if (ex.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)ex).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)ex).Status;
						WebException customException = new WebException(ex.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, ex);
						throw customException;
					}
					
					// The bare throw keeps the original stack trace. That is possible here because
					// no reflection wrapper had to be removed.
					throw;
				}
			}
		}

		/// <summary>
		/// Static pass-through to the platform SupportsIPv6, with the same direct-call error
		/// handling as SupportsIPv4.
		/// </summary>
		public static bool SupportsIPv6 {
			get {			
				try {
					return global::System.Net.Sockets.Socket.SupportsIPv6;
				} catch (Exception ex) {
					if (ex.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)ex).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, ex);
						throw customException; 
					}
					if (ex.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)ex).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)ex).Status;
						WebException customException = new WebException(ex.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, ex);
						throw customException;
					}
					
					throw;
				}
			}
		}

		/// <summary>
		/// Static read of the platform OSSupportsIPv6. It reads a different platform property from
		/// SupportsIPv6 above, so the two results are not guaranteed to be equal.
		/// </summary>
		public static bool OSSupportsIPv6 {
			get {			
				try {
					return global::System.Net.Sockets.Socket.OSSupportsIPv6;
				} catch (Exception ex) {
					if (ex.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)ex).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, ex);
						throw customException; 
					}
					if (ex.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)ex).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)ex).Status;
						WebException customException = new WebException(ex.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, ex);
						throw customException;
					}
					
					throw;
				}
			}
		}

		/// <summary>
		/// Read-only conversion of the platform AddressFamily into the library enum by numeric
		/// value. As with SocketType and ProtocolType, no exception translation surrounds the
		/// reflective call.
		/// </summary>
		public AddressFamily AddressFamily {
			get {			
				object[] callParameters = null;
				
				// For example, a platform family whose underlying value is n comes back as the
				// library AddressFamily with value n.
				AddressFamily returnValue = (AddressFamily)Enum.ToObject(typeof(AddressFamily), NativeSocket.GetType().GetProperty("AddressFamily").GetGetMethod(true).Invoke(NativeSocket, callParameters));
				return returnValue;
			}
		}

		/// <summary>
		/// Gets or sets the platform Blocking mode. The change applies to later calls such as
		/// Receive and Send on this wrapper, because they all run on the same held platform socket.
		/// </summary>
		public bool Blocking {
			get {			
				object[] callParameters = null;
				
				try {
					return (bool)NativeSocket.GetType().GetProperty("Blocking").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			} set {			
				object[] callParameters = new object[] {value};
				
				try {
					// The platform setter receives the boxed bool; whatever the platform then does
					// with pending operations is outside this wrapper.
					NativeSocket.GetType().GetProperty("Blocking").GetSetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			}
		}

		/// <summary>
		/// Read-only pass-through of the platform Connected flag. The value is whatever the
		/// platform currently reports; this wrapper does no probing of its own.
		/// </summary>
		public bool Connected {
			get {			
				object[] callParameters = null;
				
				try {
					return (bool)NativeSocket.GetType().GetProperty("Connected").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			}
		}

		/// <summary>
		/// Converts the platform ProtocolType to the library enum by numeric value. As with
		/// SocketType, no catch block surrounds the call.
		/// </summary>
		public ProtocolType ProtocolType {
			get {			
				object[] callParameters = null;
				
				ProtocolType returnValue = (ProtocolType)Enum.ToObject(typeof(ProtocolType), NativeSocket.GetType().GetProperty("ProtocolType").GetGetMethod(true).Invoke(NativeSocket, callParameters));
				return returnValue;
			}
		}

		/// <summary>
		/// Gets or sets the platform NoDelay flag by boxing and unboxing bools through reflection.
		/// Errors the platform raises for socket kinds it does not support surface through the same
		/// translation.
		/// </summary>
		public bool NoDelay {
			get {			
				object[] callParameters = null;
				
				try {
					return (bool)NativeSocket.GetType().GetProperty("NoDelay").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			} set {			
				object[] callParameters = new object[] {value};
				
				try {
					NativeSocket.GetType().GetProperty("NoDelay").GetSetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			}
		}

		/// <summary>
		/// Gets or sets the platform receive buffer size as an int. The value is forwarded without
		/// checks, so any range enforcement, such as rejecting negative sizes, is left to the
		/// platform.
		/// </summary>
		public int ReceiveBufferSize {
			get {			
				object[] callParameters = null;
				
				try {
					return (int)NativeSocket.GetType().GetProperty("ReceiveBufferSize").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			} set {			
				object[] callParameters = new object[] {value};
				
				try {
					NativeSocket.GetType().GetProperty("ReceiveBufferSize").GetSetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			}
		}

		/// <summary>
		/// Gets or sets the platform send buffer size. It is forwarded unchecked, like
		/// ReceiveBufferSize, and the two sizes are independent platform properties.
		/// </summary>
		public int SendBufferSize {
			get {			
				object[] callParameters = null;
				
				try {
					return (int)NativeSocket.GetType().GetProperty("SendBufferSize").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			} set {			
				object[] callParameters = new object[] {value};
				
				try {
					NativeSocket.GetType().GetProperty("SendBufferSize").GetSetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			}
		}

		/// <summary>
		/// Gets or sets the platform time-to-live as Int16. The getter unboxes to short because the
		/// platform property is a short, and the setter boxes a short the same way, so no widening
		/// or narrowing happens in this wrapper.
		/// </summary>
		public Int16 Ttl {
			get {			
				object[] callParameters = null;
				
				try {
					return (Int16)NativeSocket.GetType().GetProperty("Ttl").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			} set {			
				object[] callParameters = new object[] {value};
				
				try {
					NativeSocket.GetType().GetProperty("Ttl").GetSetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
			}
		}

		/// <summary>
		/// Applies the LocalEndPoint mapping to the platform RemoteEndPoint: null stays null, an
		/// exact IPEndPoint gets the IPEndPoint wrapper, and any other endpoint type gets the plain
		/// EndPoint wrapper.
		/// </summary>
		public EndPoint RemoteEndPoint {
			get {			
				object[] callParameters = null;
				object innerReturnValue;
				
				try {
					innerReturnValue = NativeSocket.GetType().GetProperty("RemoteEndPoint").GetGetMethod(true).Invoke(NativeSocket, callParameters);
				} catch (TargetInvocationException ex) {
					Exception innerException = ex.InnerException;
					
					if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
						int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
						SocketException customException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException; 
					}
					if (innerException.GetType() == typeof(global::System.Net.WebException)) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
						WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(customException, innerException);
						throw customException;
					}
					
					throw innerException;
				}
				// Null is returned as it is, and no empty wrapper is created for it.
				if (innerReturnValue == null) {
					return null;
				}
				// Only the exact platform IPEndPoint type takes this branch. Every other type is
				// wrapped as the base library EndPoint below.
				if (innerReturnValue.GetType() == typeof(global::System.Net.IPEndPoint)) {
					IPEndPoint ipEndPoint = (IPEndPoint)Activator.CreateInstance(typeof(IPEndPoint), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
					ipEndPoint.NativeObject = innerReturnValue;
					return (IPEndPoint)ipEndPoint;
				}
				EndPoint returnValue = (EndPoint)Activator.CreateInstance(typeof(EndPoint), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
				returnValue.NativeObject = innerReturnValue;
				return (EndPoint)returnValue;
			}
		}

		/// <summary>
		/// Static pass-through to the platform Select. The three lists and the timeout in
		/// microseconds are forwarded unchanged. The platform edits the lists in place, removing
		/// the entries that are not ready, so the caller's own list objects are modified.
		/// Exceptions arrive directly, without reflection, and are translated as in the static
		/// properties.
		/// </summary>
		public static void Select(IList checkRead, IList checkWrite, IList checkError, int microSeconds) {
			try {
				global::System.Net.Sockets.Socket.Select(checkRead, checkWrite, checkError, microSeconds);
			} catch (Exception ex) {
				if (ex.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)ex).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, ex);
					throw customException; 
				}
				if (ex.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)ex).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)ex).Status;
					WebException customException = new WebException(ex.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, ex);
					throw customException;
				}
				
				// A bare rethrow, because the exception caught is the platform's own rather than a
				// reflection wrapper.
				throw;
			}
		}

		/// <summary>
		/// Starts a platform accept using the platform event args held inside the library
		/// SocketAsyncEventArgs. The returned bool is the platform's: true means the operation is
		/// pending and will complete through the event args, and false means it finished
		/// synchronously. The accepted socket and the completion data live on the platform event
		/// args, not on this wrapper.
		/// </summary>
		public bool AcceptAsync(SocketAsyncEventArgs e) {
			// Only the inner platform object is passed. A null e throws NullReferenceException
			// here, before any platform call.
			object[] callParameters = new object[] {((IWrapper)e).GetWrappedObject()};
			
			bool returnValue;
			
			try {
				// The parameter list is named because the platform type has several AcceptAsync
				// overloads; a name-only lookup would throw AmbiguousMatchException.
				returnValue = (bool)NativeSocket.GetType().GetMethod("AcceptAsync", new Type[] {typeof(global::System.Net.Sockets.SocketAsyncEventArgs)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Blocks on the platform Accept, then wraps the returned platform socket in a new library
		/// Socket. The new wrapper is built through the internal parameterless constructor, and its
		/// field is set directly, which works because the code runs inside the same class. The
		/// result behaves like any other wrapper from its first call on.
		/// </summary>
		public Socket Accept() {
			object[] callParameters = null;
			object innerReturnValue;
			
			try {
				// GetMethod is given only a name, so it needs the runtime type to have exactly one
				// public method called Accept. The null argument array fits the parameterless
				// call.
				innerReturnValue = NativeSocket.GetType().GetMethod("Accept").Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			// Activator with the NonPublic flag can reach the internal parameterless constructor.
			// That constructor leaves the field empty until the next line fills it.
			Socket returnValue = (Socket)Activator.CreateInstance(typeof(Socket), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
			returnValue.NativeSocket = innerReturnValue;
			return (Socket)returnValue;
		}

		/// <summary>
		/// Begins an asynchronous accept on the platform socket. The callback and state pass
		/// through untouched, so the callback receives the platform IAsyncResult. The accept is
		/// completed by EndAccept on this same wrapper, which forwards that result back to the
		/// platform.
		/// </summary>
		public IAsyncResult BeginAccept(AsyncCallback callback, object state) {
			object[] callParameters = new object[] {callback, state};
			
			IAsyncResult returnValue;
			
			try {
				// The two-type list selects the overload taking an AsyncCallback and an object
				// from among the BeginAccept forms.
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginAccept", new Type[] {typeof(AsyncCallback), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Begins an accept that also asks the platform to read up to receiveSize bytes of initial
		/// data. That data comes back through the EndAccept overloads that have an out buffer. The
		/// int is boxed into the first slot, and the three-type list picks this overload.
		/// </summary>
		public IAsyncResult BeginAccept(int receiveSize, AsyncCallback callback, object state) {
			object[] callParameters = new object[] {receiveSize, callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginAccept", new Type[] {typeof(int), typeof(AsyncCallback), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Begins an accept into an existing socket. The platform receives the platform socket held
		/// by acceptSocket, not the library wrapper. The four-type list, led by the platform Socket
		/// type, distinguishes this overload from the others.
		/// </summary>
		public IAsyncResult BeginAccept(Socket acceptSocket, int receiveSize, AsyncCallback callback, object state) {
			// Reading acceptSocket.NativeSocket directly works because both objects are of this
			// class. A null acceptSocket throws NullReferenceException here, and a wrapper whose
			// field is still empty passes null to the platform.
			object[] callParameters = new object[] {acceptSocket.NativeSocket, receiveSize, callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginAccept", new Type[] {typeof(global::System.Net.Sockets.Socket), typeof(int), typeof(AsyncCallback), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Begins connecting to the platform endpoint held in end_point's NativeObject. The
		/// callback sees the platform IAsyncResult, and EndConnect on this wrapper completes the
		/// operation. A null end_point throws NullReferenceException while the arguments are built.
		/// </summary>
		public IAsyncResult BeginConnect(EndPoint end_point, AsyncCallback callback, object state) {
			object[] callParameters = new object[] {end_point.NativeObject, callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginConnect", new Type[] {typeof(global::System.Net.EndPoint), typeof(AsyncCallback), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Unwraps the library IPAddress into its platform object through IWrapper and begins the
		/// connect. The port int is boxed unchanged, so any range check on it is done by the
		/// platform.
		/// </summary>
		public IAsyncResult BeginConnect(IPAddress address, int port, AsyncCallback callback, object state) {
			object[] callParameters = new object[] {((IWrapper)address).GetWrappedObject(), port, callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginConnect", new Type[] {typeof(global::System.Net.IPAddress), typeof(int), typeof(AsyncCallback), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Converts the array of library addresses into a real platform IPAddress array, element by
		/// element, before starting the connect. A properly typed array is needed because Invoke
		/// passes each argument as it is and the platform parameter is IPAddress[]; an object array
		/// would not convert to it.
		/// </summary>
		public IAsyncResult BeginConnect(IPAddress[] addresses, int port, AsyncCallback callback, object state) {
			// Array.CreateInstance gives an IPAddress[] of the same length. An empty input gives
			// an empty platform array, and the platform decides how to treat that. A null
			// addresses throws NullReferenceException at Length.
			Array innerAddresses = Array.CreateInstance(typeof(global::System.Net.IPAddress), addresses.Length);
			for (int i = 0; i < innerAddresses.Length; i++) {
				// SetValue checks each element's type, so a non-null object held inside each
				// wrapper must be a platform IPAddress. For three addresses, slots 0, 1 and 2
				// receive the three unwrapped objects in their original order.
				innerAddresses.SetValue(((IWrapper)addresses[i]).GetWrappedObject(), i);
			}
			object[] callParameters = new object[] {innerAddresses, port, callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginConnect", new Type[] {typeof(global::System.Net.IPAddress[]), typeof(int), typeof(AsyncCallback), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Begins connecting by host name. The string and port go to the platform unchanged, so
		/// name resolution happens on the platform side. Failures show up either right away through
		/// the translation block here or when EndConnect is called.
		/// </summary>
		public IAsyncResult BeginConnect(string host, int port, AsyncCallback callback, object state) {
			object[] callParameters = new object[] {host, port, callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginConnect", new Type[] {typeof(string), typeof(int), typeof(AsyncCallback), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Begins a disconnect, with the reuseSocket flag boxed as the first argument. The method
		/// is looked up by name alone, so the platform type must have a single public
		/// BeginDisconnect. EndDisconnect on this wrapper completes the operation.
		/// </summary>
		public IAsyncResult BeginDisconnect(bool reuseSocket, AsyncCallback callback, object state) {
			object[] callParameters = new object[] {reuseSocket, callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginDisconnect").Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Begins a receive into buffer from offset up to offset plus size. The caller's array is
		/// passed by reference, so the platform writes received bytes straight into it, and
		/// EndReceive supplies the count. The flags are converted by numeric value to the platform
		/// SocketFlags.
		/// </summary>
		public IAsyncResult BeginReceive(byte[] buffer, int offset, int size, SocketFlags socket_flags, AsyncCallback callback, object state) {
			// For example, offset 10 and size 100 on a 200-byte buffer let the platform fill bytes
			// 10 through 109. The bounds are checked by the platform, not here.
			object[] callParameters = new object[] {buffer, offset, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), socket_flags), callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginReceive", new Type[] {typeof(byte[]), typeof(int), typeof(int), typeof(global::System.Net.Sockets.SocketFlags), typeof(AsyncCallback), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Variant that reports a start-up socket error through an out parameter instead of
		/// throwing for it. Slot 4 of the argument array starts as null and is overwritten by
		/// Invoke with the platform's out value, which is then copied into error.
		/// </summary>
		public IAsyncResult BeginReceive(byte[] buffer, int offset, int size, SocketFlags flags, out SocketError error, AsyncCallback callback, object state) {
			object[] callParameters = new object[] {buffer, offset, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), flags), null, callback, state};
			
			IAsyncResult returnValue;
			
			try {
				// MakeByRefType builds the by-reference SocketError parameter type. Without it,
				// the seven-type list would not match the platform overload that has the out
				// parameter.
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginReceive", new Type[] {typeof(byte[]), typeof(int), typeof(int), typeof(global::System.Net.Sockets.SocketFlags), typeof(global::System.Net.Sockets.SocketError).MakeByRefType(), typeof(AsyncCallback), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			// This runs after Invoke because reflection copies out values back into the argument
			// array only once the call returns. If an exception was thrown, the method leaves
			// through the catch block and this line never runs.
			error = (SocketError)callParameters[4];
			return returnValue;
		}

		/// <summary>
		/// Scatter form: the receive goes into a list of array segments. The caller's list object
		/// is passed unchanged, so the arrays behind its segments receive the data. The type list
		/// uses IList of ArraySegment of Byte to pick this overload.
		/// </summary>
		public IAsyncResult BeginReceive(IList<ArraySegment<Byte>> buffers, SocketFlags socketFlags, AsyncCallback callback, object state) {
			object[] callParameters = new object[] {buffers, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), socketFlags), callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginReceive", new Type[] {typeof(IList<ArraySegment<Byte>>), typeof(global::System.Net.Sockets.SocketFlags), typeof(AsyncCallback), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Scatter receive with an out socket error in slot 2, between the flags and the callback.
		/// </summary>
		public IAsyncResult BeginReceive(IList<ArraySegment<Byte>> buffers, SocketFlags socketFlags, out SocketError errorCode, AsyncCallback callback, object state) {
			object[] callParameters = new object[] {buffers, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), socketFlags), null, callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginReceive", new Type[] {typeof(IList<ArraySegment<Byte>>), typeof(global::System.Net.Sockets.SocketFlags), typeof(global::System.Net.Sockets.SocketError).MakeByRefType(), typeof(AsyncCallback), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					// The local is named nativeErrorCode because errorCode is already the name of
					// this method's out parameter.
					int nativeErrorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(nativeErrorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			// Slot 2 holds the out value that Invoke wrote back. For the arguments buffers, flags,
			// null, callback and state, the platform replaces the null in position 2.
			errorCode = (SocketError)callParameters[2];
			return returnValue;
		}

		/// <summary>
		/// Begins a receive that also records the sender. The platform endpoint inside remote_end
		/// is passed in slot 4. After Invoke, the value in that slot is stored back into the same
		/// wrapper's NativeObject, so the caller's wrapper object is updated in place rather than
		/// replaced.
		/// </summary>
		public IAsyncResult BeginReceiveFrom(byte[] buffer, int offset, int size, SocketFlags socket_flags, ref EndPoint remote_end, AsyncCallback callback, object state) {
			object[] callParameters = new object[] {buffer, offset, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), socket_flags), remote_end.NativeObject, callback, state};
			
			IAsyncResult returnValue;
			
			try {
				// No type list is given, so GetMethod resolves BeginReceiveFrom by name among the
				// public methods and needs exactly one match.
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginReceiveFrom").Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			// The ref parameter itself is never reassigned; only its NativeObject changes. Other
			// references to the same wrapper therefore see the new endpoint too.
			remote_end.NativeObject = callParameters[4];
			return returnValue;
		}

		/// <summary>
		/// Begins a receive that can report packet information as well as the sender. remoteEP is
		/// handled as in BeginReceiveFrom: slot 4 carries the platform endpoint in and is copied
		/// back into the wrapper afterwards. The packet information itself comes later, from
		/// EndReceiveMessageFrom.
		/// </summary>
		public IAsyncResult BeginReceiveMessageFrom(byte[] buffer, int offset, int size, SocketFlags socketFlags, ref EndPoint remoteEP, AsyncCallback callback, object state) {
			object[] callParameters = new object[] {buffer, offset, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), socketFlags), remoteEP.NativeObject, callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginReceiveMessageFrom").Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			// Writing back right after the Begin call captures whatever the platform placed in the
			// ref slot when the operation started. The final sender comes from the End call.
			remoteEP.NativeObject = callParameters[4];
			return returnValue;
		}

		/// <summary>
		/// Begins sending size bytes of buffer starting at offset. The array is handed over by
		/// reference, with no copy made in this wrapper, and EndSend later reports how many bytes
		/// were sent.
		/// </summary>
		public IAsyncResult BeginSend(byte[] buffer, int offset, int size, SocketFlags socket_flags, AsyncCallback callback, object state) {
			object[] callParameters = new object[] {buffer, offset, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), socket_flags), callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginSend", new Type[] {typeof(byte[]), typeof(int), typeof(int), typeof(global::System.Net.Sockets.SocketFlags), typeof(AsyncCallback), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Send variant with an out socket error in slot 4. The slot is read back after Invoke, and
		/// a thrown failure skips that read.
		/// </summary>
		public IAsyncResult BeginSend(byte[] buffer, int offset, int size, SocketFlags socketFlags, out SocketError errorCode, AsyncCallback callback, object state) {
			object[] callParameters = new object[] {buffer, offset, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), socketFlags), null, callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginSend", new Type[] {typeof(byte[]), typeof(int), typeof(int), typeof(global::System.Net.Sockets.SocketFlags), typeof(global::System.Net.Sockets.SocketError).MakeByRefType(), typeof(AsyncCallback), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					// Named apart from the out parameter errorCode, which this method already
					// uses.
					int nativeErrorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(nativeErrorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			errorCode = (SocketError)callParameters[4];
			return returnValue;
		}

		/// <summary>
		/// Gather form of BeginSend. The segment list is passed as it is, and the platform sends
		/// the segments in list order.
		/// </summary>
		public IAsyncResult BeginSend(IList<ArraySegment<Byte>> buffers, SocketFlags socketFlags, AsyncCallback callback, object state) {
			object[] callParameters = new object[] {buffers, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), socketFlags), callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginSend", new Type[] {typeof(IList<ArraySegment<Byte>>), typeof(global::System.Net.Sockets.SocketFlags), typeof(AsyncCallback), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Gather send with an out error in slot 2, the slot after buffers and flags.
		/// </summary>
		public IAsyncResult BeginSend(IList<ArraySegment<Byte>> buffers, SocketFlags socketFlags, out SocketError errorCode, AsyncCallback callback, object state) {
			object[] callParameters = new object[] {buffers, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), socketFlags), null, callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginSend", new Type[] {typeof(IList<ArraySegment<Byte>>), typeof(global::System.Net.Sockets.SocketFlags), typeof(global::System.Net.Sockets.SocketError).MakeByRefType(), typeof(AsyncCallback), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					// The out parameter already takes the name errorCode, so the number from the
					// platform exception gets its own local.
					int nativeErrorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(nativeErrorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			// Slot 2 is copied out only when the Begin call returned normally.
			errorCode = (SocketError)callParameters[2];
			return returnValue;
		}

		/// <summary>
		/// Begins sending a whole file named by path. The string goes to the platform unresolved,
		/// so the platform opens the file and reports any problem with it.
		/// </summary>
		public IAsyncResult BeginSendFile(string fileName, AsyncCallback callback, object state) {
			object[] callParameters = new object[] {fileName, callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginSendFile", new Type[] {typeof(string), typeof(AsyncCallback), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Extended file send with optional data before and after the file. preBuffer and
		/// postBuffer pass through as they are, null included, and the flags are converted by
		/// number to the platform TransmitFileOptions.
		/// </summary>
		public IAsyncResult BeginSendFile(string fileName, byte[] preBuffer, byte[] postBuffer, TransmitFileOptions flags, AsyncCallback callback, object state) {
			object[] callParameters = new object[] {fileName, preBuffer, postBuffer, (global::System.Net.Sockets.TransmitFileOptions)Enum.ToObject(typeof(global::System.Net.Sockets.TransmitFileOptions), flags), callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginSendFile", new Type[] {typeof(string), typeof(byte[]), typeof(byte[]), typeof(global::System.Net.Sockets.TransmitFileOptions), typeof(AsyncCallback), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Begins sending to the platform endpoint held by remote_end. The endpoint is input only:
		/// unlike BeginReceiveFrom, nothing is copied back after the call. The method is looked up
		/// by name alone.
		/// </summary>
		public IAsyncResult BeginSendTo(byte[] buffer, int offset, int size, SocketFlags socket_flags, EndPoint remote_end, AsyncCallback callback, object state) {
			object[] callParameters = new object[] {buffer, offset, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), socket_flags), remote_end.NativeObject, callback, state};
			
			IAsyncResult returnValue;
			
			try {
				returnValue = (IAsyncResult)NativeSocket.GetType().GetMethod("BeginSendTo").Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Binds the platform socket to the endpoint held in local_end. After success, the
		/// platform's LocalEndPoint, and so the LocalEndPoint property here, reports the bound
		/// address. A null local_end throws NullReferenceException while the arguments are built,
		/// outside the translation block.
		/// </summary>
		public void Bind(EndPoint local_end) {
			object[] callParameters = new object[] {local_end.NativeObject};
			
			try {
				// The lookup is by name only and so needs a single public Bind on the runtime
				// type.
				NativeSocket.GetType().GetMethod("Bind").Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Starts an asynchronous connect through platform event args. The lookup is limited to
		/// public instance methods and names the one parameter type, which keeps static
		/// ConnectAsync forms out of the candidates. The returned bool keeps the platform's
		/// meaning: true while the operation is pending.
		/// </summary>
		public bool ConnectAsync(SocketAsyncEventArgs e) {
			object[] callParameters = new object[] {((IWrapper)e).GetWrappedObject()};
			
			bool returnValue;
			
			try {
				returnValue = (bool)NativeSocket.GetType().GetMethod("ConnectAsync", BindingFlags.Instance | BindingFlags.Public, null, new Type[] {typeof(global::System.Net.Sockets.SocketAsyncEventArgs)}, null).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Synchronous connect to an unwrapped platform address and a port. The two-type list
		/// distinguishes this overload from the string-host and address-array overloads.
		/// </summary>
		public void Connect(IPAddress address, int port) {
			object[] callParameters = new object[] {((IWrapper)address).GetWrappedObject(), port};
			
			try {
				NativeSocket.GetType().GetMethod("Connect", new Type[] {typeof(global::System.Net.IPAddress), typeof(int)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Builds a typed platform address array in the same way as the matching BeginConnect, then
		/// connects synchronously and leaves the trying of the addresses to the platform.
		/// </summary>
		public void Connect(IPAddress[] addresses, int port) {
			Array innerAddresses = Array.CreateInstance(typeof(global::System.Net.IPAddress), addresses.Length);
			for (int i = 0; i < innerAddresses.Length; i++) {
				// Element i of the platform array holds the object from addresses[i]. No
				// reordering or removal of duplicates happens here, so a repeated address is
				// passed repeated.
				innerAddresses.SetValue(((IWrapper)addresses[i]).GetWrappedObject(), i);
			}
			object[] callParameters = new object[] {innerAddresses, port};
			
			try {
				NativeSocket.GetType().GetMethod("Connect", new Type[] {typeof(global::System.Net.IPAddress[]), typeof(int)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Synchronous connect by host name. Resolution happens inside the platform call, and a
		/// failed lookup arrives as a platform SocketException that is translated below.
		/// </summary>
		public void Connect(string host, int port) {
			object[] callParameters = new object[] {host, port};
			
			try {
				NativeSocket.GetType().GetMethod("Connect", new Type[] {typeof(string), typeof(int)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// The parameter list picks this overload among DisconnectAsync's several.
		/// </summary>
		public bool DisconnectAsync(SocketAsyncEventArgs e) {
			// The platform operates on the event args held inside the library object and completes
			// them.
			object[] callParameters = new object[] {((IWrapper)e).GetWrappedObject()};
			
			bool returnValue;
			
			try {
				returnValue = (bool)NativeSocket.GetType().GetMethod("DisconnectAsync", new Type[] {typeof(global::System.Net.Sockets.SocketAsyncEventArgs)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Ends the connection and, according to reuseSocket, lets the platform socket be reused.
		/// The flag is boxed into the single argument slot, and the method is found by name alone.
		/// </summary>
		public void Disconnect(bool reuseSocket) {
			object[] callParameters = new object[] {reuseSocket};
			
			try {
				NativeSocket.GetType().GetMethod("Disconnect").Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Asks the platform to duplicate the socket for another process and close it here. The
		/// resulting platform SocketInformation is placed in a new library SocketInformation. After
		/// success the held platform socket is closed, so later calls on this wrapper act on a
		/// closed object. The returned value can be given to the SocketInformation constructor
		/// above.
		/// </summary>
		public SocketInformation DuplicateAndClose(int targetProcessId) {
			object[] callParameters = new object[] {targetProcessId};
			
			object innerReturnValue;
			
			try {
				innerReturnValue = NativeSocket.GetType().GetMethod("DuplicateAndClose").Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			// The library wrapper is created through its parameterless constructor and receives
			// the platform value through IWrapper, the same pattern as LingerState.
			SocketInformation returnValue = (SocketInformation)Activator.CreateInstance(typeof(SocketInformation), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
			((IWrapper)returnValue).SetWrappedObject(innerReturnValue);
			return (SocketInformation)returnValue;
		}

		/// <summary>
		/// Completes a BeginAccept started on this wrapper. The platform IAsyncResult goes back
		/// unchanged, and the accepted platform socket is wrapped in a new library Socket exactly
		/// as in Accept.
		/// </summary>
		public Socket EndAccept(IAsyncResult result) {
			object[] callParameters = new object[] {result};
			
			object innerReturnValue;
			
			try {
				// The single IAsyncResult type selects the one-parameter EndAccept from among the
				// three forms.
				innerReturnValue = NativeSocket.GetType().GetMethod("EndAccept", new Type[] {typeof(IAsyncResult)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			Socket returnValue = (Socket)Activator.CreateInstance(typeof(Socket), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
			returnValue.NativeSocket = innerReturnValue;
			return (Socket)returnValue;
		}

		/// <summary>
		/// Completes an accept begun with a receive size and returns the initial data. Slot 0
		/// starts as null, as the out placeholder. After Invoke it holds the array the platform
		/// produced, which is copied into buffer before the socket is wrapped.
		/// </summary>
		public Socket EndAccept(out byte[] buffer, IAsyncResult asyncResult) {
			object[] callParameters = new object[] {null, asyncResult};
			
			object innerReturnValue;
			
			try {
				innerReturnValue = NativeSocket.GetType().GetMethod("EndAccept", new Type[] {typeof(byte[]).MakeByRefType(), typeof(IAsyncResult)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			// The out value is read before the socket is wrapped. If Invoke threw, control already
			// left through the catch, so buffer is assigned only on success.
			buffer = (byte[])callParameters[0];
			Socket returnValue = (Socket)Activator.CreateInstance(typeof(Socket), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
			returnValue.NativeSocket = innerReturnValue;
			return (Socket)returnValue;
		}

		/// <summary>
		/// Adds the count of initial bytes as a second out value. Slots 0 and 1 are the out
		/// placeholders. The int placeholder starts as null, which Invoke treats as the default for
		/// a value type, and is replaced with the platform's count.
		/// </summary>
		public Socket EndAccept(out byte[] buffer, out int bytesTransferred, IAsyncResult asyncResult) {
			object[] callParameters = new object[] {null, null, asyncResult};
			
			object innerReturnValue;
			
			try {
				innerReturnValue = NativeSocket.GetType().GetMethod("EndAccept", new Type[] {typeof(byte[]).MakeByRefType(), typeof(int).MakeByRefType(), typeof(IAsyncResult)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			buffer = (byte[])callParameters[0];
			// The unbox to int works because Invoke writes back a boxed int. For example, a
			// platform count of 0 comes through as 0.
			bytesTransferred = (int)callParameters[1];
			Socket returnValue = (Socket)Activator.CreateInstance(typeof(Socket), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
			returnValue.NativeSocket = innerReturnValue;
			return (Socket)returnValue;
		}

		/// <summary>
		/// Completes a BeginConnect from this wrapper. A connect failure recorded during the
		/// operation is raised here by the platform and translated. The method is looked up by name
		/// only.
		/// </summary>
		public void EndConnect(IAsyncResult result) {
			object[] callParameters = new object[] {result};
			
			try {
				NativeSocket.GetType().GetMethod("EndConnect").Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Completes a BeginDisconnect. Nothing is returned, and a platform failure, if any, is
		/// translated below.
		/// </summary>
		public void EndDisconnect(IAsyncResult asyncResult) {
			object[] callParameters = new object[] {asyncResult};
			
			try {
				NativeSocket.GetType().GetMethod("EndDisconnect").Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Completes a BeginReceive and returns the byte count the platform received into the
		/// caller's buffer or segments. A count of 0 is passed through as it is, with no extra
		/// meaning added here.
		/// </summary>
		public int EndReceive(IAsyncResult result) {
			object[] callParameters = new object[] {result};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("EndReceive", new Type[] {typeof(IAsyncResult)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Completion variant that reports the socket error through an out value instead of an
		/// exception for it. The IAsyncResult is in slot 0 and the out placeholder in slot 1,
		/// matching the platform's parameter order.
		/// </summary>
		public int EndReceive(IAsyncResult asyncResult, out SocketError errorCode) {
			object[] callParameters = new object[] {asyncResult, null};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("EndReceive", new Type[] {typeof(IAsyncResult), typeof(global::System.Net.Sockets.SocketError).MakeByRefType()}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					// errorCode names the out parameter here, so the number taken from the
					// platform exception uses a different local.
					int nativeErrorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(nativeErrorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			// Runs only when Invoke returned normally, so the slot then holds the platform's out
			// value.
			errorCode = (SocketError)callParameters[1];
			return returnValue;
		}

		/// <summary>
		/// Completes a BeginReceiveFrom. The endpoint travels in slot 1 and is read back into
		/// end_point's NativeObject after the call, so the wrapper passed in ends up holding the
		/// sender the platform recorded. The method is looked up by name only.
		/// </summary>
		public int EndReceiveFrom(IAsyncResult result, ref EndPoint end_point) {
			object[] callParameters = new object[] {result, end_point.NativeObject};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("EndReceiveFrom").Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			// Updating NativeObject keeps the caller's wrapper instance. The wrapper's own class
			// stays as it was, even if the platform put a different endpoint type in the slot.
			end_point.NativeObject = callParameters[1];
			return returnValue;
		}

		/// <summary>
		/// Completes a BeginReceiveMessageFrom and returns three extra results: updated flags in
		/// slot 1, the sender endpoint in slot 2 and packet information in slot 3. Flags go in
		/// after numeric conversion and are read back from the same slot. The endpoint is written
		/// back into the caller's wrapper, and the packet information gets a new library wrapper.
		/// </summary>
		public int EndReceiveMessageFrom(IAsyncResult asyncResult, ref SocketFlags socketFlags, ref EndPoint endPoint, out IPPacketInformation ipPacketInformation) {
			object[] callParameters = new object[] {asyncResult, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), socketFlags), endPoint.NativeObject, null};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("EndReceiveMessageFrom").Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			// Slot 1 now holds the flags as the platform left them, which can differ from the
			// flags passed in.
			socketFlags = (SocketFlags)callParameters[1];
			endPoint.NativeObject = callParameters[2];
			// IPPacketInformation is built through its parameterless constructor, public or not,
			// and gets the platform value through WrappedInstance rather than through IWrapper.
			ipPacketInformation = (IPPacketInformation)Activator.CreateInstance(typeof(IPPacketInformation), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
			ipPacketInformation.WrappedInstance = callParameters[3];
			return returnValue;
		}

		/// <summary>
		/// Completes a BeginSend and returns the platform's count of bytes sent, unboxed to int.
		/// </summary>
		public int EndSend(IAsyncResult result) {
			object[] callParameters = new object[] {result};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("EndSend", new Type[] {typeof(IAsyncResult)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Out-error variant of EndSend. Slot 1 receives the SocketError and is read back only
		/// after a normal return.
		/// </summary>
		public int EndSend(IAsyncResult asyncResult, out SocketError errorCode) {
			object[] callParameters = new object[] {asyncResult, null};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("EndSend", new Type[] {typeof(IAsyncResult), typeof(global::System.Net.Sockets.SocketError).MakeByRefType()}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					// Kept apart from the out parameter's name, errorCode.
					int nativeErrorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(nativeErrorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			errorCode = (SocketError)callParameters[1];
			return returnValue;
		}

		/// <summary>
		/// Completes a BeginSendFile. No count is returned; only failures are reported, through the
		/// translation block.
		/// </summary>
		public void EndSendFile(IAsyncResult asyncResult) {
			object[] callParameters = new object[] {asyncResult};
			
			try {
				NativeSocket.GetType().GetMethod("EndSendFile").Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Completes a BeginSendTo and returns the byte count. Unlike EndReceiveFrom, no endpoint
		/// is involved. The method is looked up by name only.
		/// </summary>
		public int EndSendTo(IAsyncResult result) {
			object[] callParameters = new object[] {result};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("EndSendTo").Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Reads an option into the caller's byte array. The array is passed by reference, so the
		/// platform writes into it directly and nothing is returned. The array's length bounds how
		/// much the platform can write.
		/// </summary>
		public void GetSocketOption(SocketOptionLevel optionLevel, SocketOptionName optionName, byte[] optionValue) {
			object[] callParameters = new object[] {(global::System.Net.Sockets.SocketOptionLevel)Enum.ToObject(typeof(global::System.Net.Sockets.SocketOptionLevel), optionLevel), (global::System.Net.Sockets.SocketOptionName)Enum.ToObject(typeof(global::System.Net.Sockets.SocketOptionName), optionName), optionValue};
			
			try {
				NativeSocket.GetType().GetMethod("GetSocketOption", new Type[] {typeof(global::System.Net.Sockets.SocketOptionLevel), typeof(global::System.Net.Sockets.SocketOptionName), typeof(byte[])}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Reads an option as a new byte array of up to length bytes, produced by the platform. The
		/// int in the third position of the type list selects this overload over the byte-array
		/// one.
		/// </summary>
		public byte[] GetSocketOption(SocketOptionLevel optionLevel, SocketOptionName optionName, int length) {
			object[] callParameters = new object[] {(global::System.Net.Sockets.SocketOptionLevel)Enum.ToObject(typeof(global::System.Net.Sockets.SocketOptionLevel), optionLevel), (global::System.Net.Sockets.SocketOptionName)Enum.ToObject(typeof(global::System.Net.Sockets.SocketOptionName), optionName), length};
			
			byte[] returnValue;
			
			try {
				returnValue = (byte[])NativeSocket.GetType().GetMethod("GetSocketOption", new Type[] {typeof(global::System.Net.Sockets.SocketOptionLevel), typeof(global::System.Net.Sockets.SocketOptionName), typeof(int)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Raw control call with an integer code. in_value and out_value are forwarded as they are,
		/// so out_value is filled in place, and the return value is the platform's count of bytes
		/// written to it.
		/// </summary>
		public int IOControl(int ioctl_code, byte[] in_value, byte[] out_value) {
			object[] callParameters = new object[] {ioctl_code, in_value, out_value};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("IOControl", new Type[] {typeof(int), typeof(byte[]), typeof(byte[])}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Same as the integer form, but the library IOControlCode is converted by numeric value.
		/// The distinct enum parameter type in the list is what separates the two overloads.
		/// </summary>
		public int IOControl(IOControlCode ioControlCode, byte[] optionInValue, byte[] optionOutValue) {
			object[] callParameters = new object[] {(global::System.Net.Sockets.IOControlCode)Enum.ToObject(typeof(global::System.Net.Sockets.IOControlCode), ioControlCode), optionInValue, optionOutValue};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("IOControl", new Type[] {typeof(global::System.Net.Sockets.IOControlCode), typeof(byte[]), typeof(byte[])}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Puts the platform socket into the listening state with the given backlog. Bind is
		/// expected to come first. The wrapper does not check this and leaves any decision about an
		/// out-of-order call to the platform.
		/// </summary>
		public void Listen(int backlog) {
			object[] callParameters = new object[] {backlog};
			
			try {
				NativeSocket.GetType().GetMethod("Listen", new Type[] {typeof(int)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Waits up to time_us microseconds for the state named by mode and returns the platform's
		/// answer; mode is converted by numeric value. A negative timeout is passed unchanged, and
		/// the platform treats it as waiting without a limit.
		/// </summary>
		public bool Poll(int time_us, SelectMode mode) {
			object[] callParameters = new object[] {time_us, (global::System.Net.Sockets.SelectMode)Enum.ToObject(typeof(global::System.Net.Sockets.SelectMode), mode)};
			
			bool returnValue;
			
			try {
				returnValue = (bool)NativeSocket.GetType().GetMethod("Poll", new Type[] {typeof(int), typeof(global::System.Net.Sockets.SelectMode)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Blocking receive into the whole buffer. The platform writes into the caller's array and
		/// returns how many bytes it wrote; for example, 5 means buffer[0] through buffer[4] now
		/// hold new data.
		/// </summary>
		public int Receive(byte[] buffer) {
			object[] callParameters = new object[] {buffer};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("Receive", new Type[] {typeof(byte[])}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Whole-buffer receive, with the flags converted by numeric value into platform
		/// SocketFlags before the call.
		/// </summary>
		public int Receive(byte[] buffer, SocketFlags flags) {
			object[] callParameters = new object[] {buffer, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), flags)};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("Receive", new Type[] {typeof(byte[]), typeof(global::System.Net.Sockets.SocketFlags)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Receives at most size bytes, starting at index 0 of buffer. Here the int in the type
		/// list stands for size, not an offset.
		/// </summary>
		public int Receive(byte[] buffer, int size, SocketFlags flags) {
			object[] callParameters = new object[] {buffer, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), flags)};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("Receive", new Type[] {typeof(byte[]), typeof(int), typeof(global::System.Net.Sockets.SocketFlags)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Receives into buffer starting at offset, at most size bytes. For example, offset 4, size
		/// 8 and a return of 3 mean bytes 4 to 6 were written.
		/// </summary>
		public int Receive(byte[] buffer, int offset, int size, SocketFlags flags) {
			object[] callParameters = new object[] {buffer, offset, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), flags)};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("Receive", new Type[] {typeof(byte[]), typeof(int), typeof(int), typeof(global::System.Net.Sockets.SocketFlags)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Out-error form of the offset receive. Slot 4, after the flags, is the out placeholder
		/// and is read back after a normal return.
		/// </summary>
		public int Receive(byte[] buffer, int offset, int size, SocketFlags flags, out SocketError error) {
			object[] callParameters = new object[] {buffer, offset, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), flags), null};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("Receive", new Type[] {typeof(byte[]), typeof(int), typeof(int), typeof(global::System.Net.Sockets.SocketFlags), typeof(global::System.Net.Sockets.SocketError).MakeByRefType()}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			error = (SocketError)callParameters[4];
			return returnValue;
		}

		/// <summary>
		/// Scatter receive. The platform fills the segments of the caller's list in order and
		/// returns the total byte count across all of them.
		/// </summary>
		public int Receive(IList<ArraySegment<Byte>> buffers) {
			object[] callParameters = new object[] {buffers};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("Receive", new Type[] {typeof(IList<ArraySegment<Byte>>)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Scatter receive with flags, which are converted by numeric value and placed in slot 1.
		/// </summary>
		public int Receive(IList<ArraySegment<Byte>> buffers, SocketFlags socketFlags) {
			object[] callParameters = new object[] {buffers, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), socketFlags)};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("Receive", new Type[] {typeof(IList<ArraySegment<Byte>>), typeof(global::System.Net.Sockets.SocketFlags)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Scatter receive with an out socket error in slot 2.
		/// </summary>
		public int Receive(IList<ArraySegment<Byte>> buffers, SocketFlags socketFlags, out SocketError errorCode) {
			object[] callParameters = new object[] {buffers, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), socketFlags), null};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("Receive", new Type[] {typeof(IList<ArraySegment<Byte>>), typeof(global::System.Net.Sockets.SocketFlags), typeof(global::System.Net.Sockets.SocketError).MakeByRefType()}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					// Named apart from the method's out parameter errorCode.
					int nativeErrorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(nativeErrorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			errorCode = (SocketError)callParameters[2];
			return returnValue;
		}

		/// <summary>
		/// Starts an event-args receive that records the sender on the platform event args. The
		/// sender is read from those event args afterwards; nothing about it is kept in this
		/// wrapper.
		/// </summary>
		public bool ReceiveFromAsync(SocketAsyncEventArgs e) {
			object[] callParameters = new object[] {((IWrapper)e).GetWrappedObject()};
			
			bool returnValue;
			
			try {
				returnValue = (bool)NativeSocket.GetType().GetMethod("ReceiveFromAsync", new Type[] {typeof(global::System.Net.Sockets.SocketAsyncEventArgs)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Blocking receive that records the sender. The platform endpoint from remoteEP goes into
		/// slot 1 as the ref argument. The platform replaces it with the sender, and that value is
		/// written back into the same wrapper's NativeObject.
		/// </summary>
		public int ReceiveFrom(byte[] buffer, ref EndPoint remoteEP) {
			object[] callParameters = new object[] {buffer, remoteEP.NativeObject};
			
			int returnValue;
			
			try {
				// MakeByRefType builds the ref EndPoint parameter type. Without it, this two-type
				// list would not match the platform signature.
				returnValue = (int)NativeSocket.GetType().GetMethod("ReceiveFrom", new Type[] {typeof(byte[]), typeof(global::System.Net.EndPoint).MakeByRefType()}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			remoteEP.NativeObject = callParameters[1];
			return returnValue;
		}

		/// <summary>
		/// Same as above with flags added. The endpoint sits in slot 2 here, so the read-back index
		/// moves with it.
		/// </summary>
		public int ReceiveFrom(byte[] buffer, SocketFlags flags, ref EndPoint remoteEP) {
			object[] callParameters = new object[] {buffer, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), flags), remoteEP.NativeObject};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("ReceiveFrom", new Type[] {typeof(byte[]), typeof(global::System.Net.Sockets.SocketFlags), typeof(global::System.Net.EndPoint).MakeByRefType()}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			remoteEP.NativeObject = callParameters[2];
			return returnValue;
		}

		/// <summary>
		/// Size-limited ReceiveFrom. With buffer, size and flags ahead of it, the endpoint sits in
		/// slot 3.
		/// </summary>
		public int ReceiveFrom(byte[] buffer, int size, SocketFlags flags, ref EndPoint remoteEP) {
			object[] callParameters = new object[] {buffer, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), flags), remoteEP.NativeObject};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("ReceiveFrom", new Type[] {typeof(byte[]), typeof(int), typeof(global::System.Net.Sockets.SocketFlags), typeof(global::System.Net.EndPoint).MakeByRefType()}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			remoteEP.NativeObject = callParameters[3];
			return returnValue;
		}

		/// <summary>
		/// Offset form with five arguments and the endpoint in slot 4. In every overload, the
		/// read-back index must match the position of the ref argument in that overload's own
		/// array.
		/// </summary>
		public int ReceiveFrom(byte[] buffer, int offset, int size, SocketFlags flags, ref EndPoint remoteEP) {
			object[] callParameters = new object[] {buffer, offset, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), flags), remoteEP.NativeObject};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("ReceiveFrom", new Type[] {typeof(byte[]), typeof(int), typeof(int), typeof(global::System.Net.Sockets.SocketFlags), typeof(global::System.Net.EndPoint).MakeByRefType()}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			remoteEP.NativeObject = callParameters[4];
			return returnValue;
		}

		/// <summary>
		/// Starts an event-args receive that can report packet information. The results arrive on
		/// the platform event args held inside e.
		/// </summary>
		public bool ReceiveMessageFromAsync(SocketAsyncEventArgs e) {
			object[] callParameters = new object[] {((IWrapper)e).GetWrappedObject()};
			
			bool returnValue;
			
			try {
				returnValue = (bool)NativeSocket.GetType().GetMethod("ReceiveMessageFromAsync", new Type[] {typeof(global::System.Net.Sockets.SocketAsyncEventArgs)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Blocking receive that returns the sender, the final flags and packet information. Slots
		/// 3, 4 and 5 are by reference: the flags and the endpoint go in and come back, and slot 5
		/// starts as null and comes back holding the platform packet information.
		/// </summary>
		public int ReceiveMessageFrom(byte[] buffer, int offset, int size, ref SocketFlags socketFlags, ref EndPoint remoteEP, out IPPacketInformation ipPacketInformation) {
			object[] callParameters = new object[] {buffer, offset, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), socketFlags), remoteEP.NativeObject, null};
			
			int returnValue;
			
			try {
				// All three ref and out parameter types are made by-reference, so the type list
				// matches the platform signature exactly.
				returnValue = (int)NativeSocket.GetType().GetMethod("ReceiveMessageFrom", new Type[] {typeof(byte[]), typeof(int), typeof(int), typeof(global::System.Net.Sockets.SocketFlags).MakeByRefType(), typeof(global::System.Net.EndPoint).MakeByRefType(), typeof(global::System.Net.Sockets.IPPacketInformation).MakeByRefType()}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			// The read-backs run in slot order after a normal return: flags from slot 3, the
			// endpoint from slot 4 and packet information from slot 5.
			socketFlags = (SocketFlags)callParameters[3];
			remoteEP.NativeObject = callParameters[4];
			// A new library IPPacketInformation receives the platform value through
			// WrappedInstance, as in EndReceiveMessageFrom.
			ipPacketInformation = (IPPacketInformation)Activator.CreateInstance(typeof(IPPacketInformation), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
			ipPacketInformation.WrappedInstance = callParameters[5];
			return returnValue;
		}

		/// <summary>
		/// Starts sending the packet elements configured on the platform event args. The method is
		/// looked up by name only, and the bool keeps the platform's meaning of pending or done.
		/// </summary>
		public bool SendPacketsAsync(SocketAsyncEventArgs e) {
			object[] callParameters = new object[] {((IWrapper)e).GetWrappedObject()};
			
			bool returnValue;
			
			try {
				returnValue = (bool)NativeSocket.GetType().GetMethod("SendPacketsAsync").Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Blocking send of the whole array. buf is handed over by reference with no copy made
		/// here, and the returned int is the platform's count of bytes sent.
		/// </summary>
		public int Send(byte[] buf) {
			object[] callParameters = new object[] {buf};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("Send", new Type[] {typeof(byte[])}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Whole-array send with the flags converted by numeric value to the platform SocketFlags.
		/// </summary>
		public int Send(byte[] buf, SocketFlags flags) {
			object[] callParameters = new object[] {buf, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), flags)};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("Send", new Type[] {typeof(byte[]), typeof(global::System.Net.Sockets.SocketFlags)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Sends the first size bytes of buf, starting at index 0. The platform checks size against
		/// the array length.
		/// </summary>
		public int Send(byte[] buf, int size, SocketFlags flags) {
			object[] callParameters = new object[] {buf, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), flags)};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("Send", new Type[] {typeof(byte[]), typeof(int), typeof(global::System.Net.Sockets.SocketFlags)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Sends size bytes starting at offset. For example, offset 2 and size 3 send buf[2]
		/// through buf[4].
		/// </summary>
		public int Send(byte[] buf, int offset, int size, SocketFlags flags) {
			object[] callParameters = new object[] {buf, offset, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), flags)};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("Send", new Type[] {typeof(byte[]), typeof(int), typeof(int), typeof(global::System.Net.Sockets.SocketFlags)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Offset send that reports its socket error in slot 4 as an out value. The slot is read
		/// after a normal return.
		/// </summary>
		public int Send(byte[] buf, int offset, int size, SocketFlags flags, out SocketError error) {
			object[] callParameters = new object[] {buf, offset, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), flags), null};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("Send", new Type[] {typeof(byte[]), typeof(int), typeof(int), typeof(global::System.Net.Sockets.SocketFlags), typeof(global::System.Net.Sockets.SocketError).MakeByRefType()}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			error = (SocketError)callParameters[4];
			return returnValue;
		}

		/// <summary>
		/// Gather send. The segments of the caller's list go out in list order, and the platform
		/// returns the total count.
		/// </summary>
		public int Send(IList<ArraySegment<Byte>> buffers) {
			object[] callParameters = new object[] {buffers};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("Send", new Type[] {typeof(IList<ArraySegment<Byte>>)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Gather send with flags converted by numeric value.
		/// </summary>
		public int Send(IList<ArraySegment<Byte>> buffers, SocketFlags socketFlags) {
			object[] callParameters = new object[] {buffers, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), socketFlags)};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("Send", new Type[] {typeof(IList<ArraySegment<Byte>>), typeof(global::System.Net.Sockets.SocketFlags)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Gather send with an out error in slot 2, after buffers and flags.
		/// </summary>
		public int Send(IList<ArraySegment<Byte>> buffers, SocketFlags socketFlags, out SocketError errorCode) {
			object[] callParameters = new object[] {buffers, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), socketFlags), null};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("Send", new Type[] {typeof(IList<ArraySegment<Byte>>), typeof(global::System.Net.Sockets.SocketFlags), typeof(global::System.Net.Sockets.SocketError).MakeByRefType()}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					// errorCode already names the out parameter, so a separate local holds the
					// number from the platform exception.
					int nativeErrorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(nativeErrorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			errorCode = (SocketError)callParameters[2];
			return returnValue;
		}

		/// <summary>
		/// Synchronously sends a file named by path. The platform opens and reads the file, and its
		/// failures come back through the translation below.
		/// </summary>
		public void SendFile(string fileName) {
			object[] callParameters = new object[] {fileName};
			
			try {
				NativeSocket.GetType().GetMethod("SendFile", new Type[] {typeof(string)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Synchronous file send with optional data before and after the file. Both buffers may be
		/// null and are passed as they are, and the options are converted by numeric value.
		/// </summary>
		public void SendFile(string fileName, byte[] preBuffer, byte[] postBuffer, TransmitFileOptions flags) {
			object[] callParameters = new object[] {fileName, preBuffer, postBuffer, (global::System.Net.Sockets.TransmitFileOptions)Enum.ToObject(typeof(global::System.Net.Sockets.TransmitFileOptions), flags)};
			
			try {
				NativeSocket.GetType().GetMethod("SendFile", new Type[] {typeof(string), typeof(byte[]), typeof(byte[]), typeof(global::System.Net.Sockets.TransmitFileOptions)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Starts an event-args send to the remote endpoint set on the platform event args inside
		/// e.
		/// </summary>
		public bool SendToAsync(SocketAsyncEventArgs e) {
			object[] callParameters = new object[] {((IWrapper)e).GetWrappedObject()};
			
			bool returnValue;
			
			try {
				returnValue = (bool)NativeSocket.GetType().GetMethod("SendToAsync", new Type[] {typeof(global::System.Net.Sockets.SocketAsyncEventArgs)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Sends the whole buffer to the platform endpoint held by remote_end. The endpoint is not
		/// by reference, so nothing is copied back.
		/// </summary>
		public int SendTo(byte[] buffer, EndPoint remote_end) {
			object[] callParameters = new object[] {buffer, remote_end.NativeObject};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("SendTo", new Type[] {typeof(byte[]), typeof(global::System.Net.EndPoint)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// SendTo with flags. The endpoint is the last argument and is input only.
		/// </summary>
		public int SendTo(byte[] buffer, SocketFlags flags, EndPoint remote_end) {
			object[] callParameters = new object[] {buffer, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), flags), remote_end.NativeObject};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("SendTo", new Type[] {typeof(byte[]), typeof(global::System.Net.Sockets.SocketFlags), typeof(global::System.Net.EndPoint)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Sends the first size bytes of buffer to the endpoint.
		/// </summary>
		public int SendTo(byte[] buffer, int size, SocketFlags flags, EndPoint remote_end) {
			object[] callParameters = new object[] {buffer, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), flags), remote_end.NativeObject};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("SendTo", new Type[] {typeof(byte[]), typeof(int), typeof(global::System.Net.Sockets.SocketFlags), typeof(global::System.Net.EndPoint)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Sends size bytes from offset to the endpoint. For example, offset 0 and size 10 send
		/// buffer[0] through buffer[9].
		/// </summary>
		public int SendTo(byte[] buffer, int offset, int size, SocketFlags flags, EndPoint remote_end) {
			object[] callParameters = new object[] {buffer, offset, size, (global::System.Net.Sockets.SocketFlags)Enum.ToObject(typeof(global::System.Net.Sockets.SocketFlags), flags), remote_end.NativeObject};
			
			int returnValue;
			
			try {
				returnValue = (int)NativeSocket.GetType().GetMethod("SendTo", new Type[] {typeof(byte[]), typeof(int), typeof(int), typeof(global::System.Net.Sockets.SocketFlags), typeof(global::System.Net.EndPoint)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Sets an option from raw bytes. The caller's array is passed by reference to the platform
		/// unchanged.
		/// </summary>
		public void SetSocketOption(SocketOptionLevel optionLevel, SocketOptionName optionName, byte[] optionValue) {
			object[] callParameters = new object[] {(global::System.Net.Sockets.SocketOptionLevel)Enum.ToObject(typeof(global::System.Net.Sockets.SocketOptionLevel), optionLevel), (global::System.Net.Sockets.SocketOptionName)Enum.ToObject(typeof(global::System.Net.Sockets.SocketOptionName), optionName), optionValue};
			
			try {
				NativeSocket.GetType().GetMethod("SetSocketOption", new Type[] {typeof(global::System.Net.Sockets.SocketOptionLevel), typeof(global::System.Net.Sockets.SocketOptionName), typeof(byte[])}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// optionValue is forwarded as given, without IWrapper unwrapping. The explicit object type
		/// in the list keeps boxed ints and bools from being routed to the int or bool overloads.
		/// </summary>
		public void SetSocketOption(SocketOptionLevel optionLevel, SocketOptionName optionName, object optionValue) {
			object[] callParameters = new object[] {(global::System.Net.Sockets.SocketOptionLevel)Enum.ToObject(typeof(global::System.Net.Sockets.SocketOptionLevel), optionLevel), (global::System.Net.Sockets.SocketOptionName)Enum.ToObject(typeof(global::System.Net.Sockets.SocketOptionName), optionName), optionValue};
			
			try {
				NativeSocket.GetType().GetMethod("SetSocketOption", new Type[] {typeof(global::System.Net.Sockets.SocketOptionLevel), typeof(global::System.Net.Sockets.SocketOptionName), typeof(object)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Sets a boolean option. The bool type in the list selects this overload.
		/// </summary>
		public void SetSocketOption(SocketOptionLevel optionLevel, SocketOptionName optionName, bool optionValue) {
			object[] callParameters = new object[] {(global::System.Net.Sockets.SocketOptionLevel)Enum.ToObject(typeof(global::System.Net.Sockets.SocketOptionLevel), optionLevel), (global::System.Net.Sockets.SocketOptionName)Enum.ToObject(typeof(global::System.Net.Sockets.SocketOptionName), optionName), optionValue};
			
			try {
				NativeSocket.GetType().GetMethod("SetSocketOption", new Type[] {typeof(global::System.Net.Sockets.SocketOptionLevel), typeof(global::System.Net.Sockets.SocketOptionName), typeof(bool)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Forwards to the platform's non-public Dispose(bool), found with the Instance and
		/// NonPublic flags and a bool type list. It is separate from IDisposable.Dispose below,
		/// which calls the platform's public Dispose directly.
		/// </summary>
		protected virtual void Dispose(bool explicitDisposing) {
			object[] callParameters = new object[] {explicitDisposing};
			
			try {
				NativeSocket.GetType().GetMethod("Dispose", BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] {typeof(bool)}, null).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Closes the platform socket. The empty type array selects the parameterless Close rather
		/// than Close(int). Later calls on this wrapper act on a closed platform object, and
		/// whatever the platform then throws is translated or rethrown as usual.
		/// </summary>
		public void Close() {			
			object[] callParameters = null;
			
			try {
				NativeSocket.GetType().GetMethod("Close", new Type[] {}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Close with a timeout in seconds, handed to the platform, which may wait that long for
		/// queued data to be sent.
		/// </summary>
		public void Close(int timeout) {			
			object[] callParameters = new object[] {timeout};
			
			try {
				NativeSocket.GetType().GetMethod("Close", new Type[] {typeof(int)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Synchronous connect to the platform endpoint held by remoteEP. The lookup also admits
		/// non-public methods, while the single EndPoint type in the list fixes the overload.
		/// </summary>
		public void Connect(EndPoint remoteEP) {
			object[] callParameters = new object[] {remoteEP.NativeObject};
			
			try {
				NativeSocket.GetType().GetMethod("Connect", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] {typeof(global::System.Net.EndPoint)}, null).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Starts an event-args receive. The buffer and the completion state belong to the platform
		/// event args inside e.
		/// </summary>
		public bool ReceiveAsync(SocketAsyncEventArgs e) {
			object[] callParameters = new object[] {((IWrapper)e).GetWrappedObject()};
			
			bool returnValue;
			
			try {
				returnValue = (bool)NativeSocket.GetType().GetMethod("ReceiveAsync", new Type[] {typeof(global::System.Net.Sockets.SocketAsyncEventArgs)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Starts an event-args send, with the data taken from the platform event args inside e.
		/// </summary>
		public bool SendAsync(SocketAsyncEventArgs e) {
			object[] callParameters = new object[] {((IWrapper)e).GetWrappedObject()};
			
			bool returnValue;
			
			try {
				returnValue = (bool)NativeSocket.GetType().GetMethod("SendAsync", new Type[] {typeof(global::System.Net.Sockets.SocketAsyncEventArgs)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Returns the option value exactly as the platform produced it, without wrapping. It can
		/// be a boxed int or a platform object such as a platform LingerOption, so callers see
		/// platform types here rather than library ones.
		/// </summary>
		public object GetSocketOption(SocketOptionLevel optionLevel, SocketOptionName optionName) {
			object[] callParameters = new object[] {(global::System.Net.Sockets.SocketOptionLevel)Enum.ToObject(typeof(global::System.Net.Sockets.SocketOptionLevel), optionLevel), (global::System.Net.Sockets.SocketOptionName)Enum.ToObject(typeof(global::System.Net.Sockets.SocketOptionName), optionName)};
			
			object returnValue;
			
			try {
				returnValue = NativeSocket.GetType().GetMethod("GetSocketOption", new Type[] {typeof(global::System.Net.Sockets.SocketOptionLevel), typeof(global::System.Net.Sockets.SocketOptionName)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Disables sending, receiving or both on the platform socket according to how, which is
		/// converted by numeric value. The method is looked up by name only. Shutdown is separate
		/// from Close, so the socket stays open until Close or disposal.
		/// </summary>
		public void Shutdown(SocketShutdown how) {
			object[] callParameters = new object[] {(global::System.Net.Sockets.SocketShutdown)Enum.ToObject(typeof(global::System.Net.Sockets.SocketShutdown), how)};
			
			try {
				NativeSocket.GetType().GetMethod("Shutdown").Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Sets an integer option. The int type in the list selects this overload.
		/// </summary>
		public void SetSocketOption(SocketOptionLevel optionLevel, SocketOptionName optionName, int optionValue) {
			object[] callParameters = new object[] {(global::System.Net.Sockets.SocketOptionLevel)Enum.ToObject(typeof(global::System.Net.Sockets.SocketOptionLevel), optionLevel), (global::System.Net.Sockets.SocketOptionName)Enum.ToObject(typeof(global::System.Net.Sockets.SocketOptionName), optionName), optionValue};
			
			try {
				NativeSocket.GetType().GetMethod("SetSocketOption", new Type[] {typeof(global::System.Net.Sockets.SocketOptionLevel), typeof(global::System.Net.Sockets.SocketOptionName), typeof(int)}).Invoke(NativeSocket, callParameters);
			} catch (TargetInvocationException ex) {
				Exception innerException = ex.InnerException;
				
				if (innerException.GetType() == typeof(global::System.Net.Sockets.SocketException)) {
					int errorCode = (int)((global::System.Net.Sockets.SocketException)innerException).SocketErrorCode;
					SocketException customException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException; 
				}
				if (innerException.GetType() == typeof(global::System.Net.WebException)) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ((global::System.Net.WebException)innerException).Response };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus)((global::System.Net.WebException)innerException).Status;
					WebException customException = new WebException(innerException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(customException, innerException);
					throw customException;
				}
				
				throw innerException;
			}
		}

		/// <summary>
		/// Used through reflection by Accept and the EndAccept overloads, which assign the field
		/// right after construction. Any other caller must supply the platform socket through
		/// SetWrappedObject before using the instance.
		/// </summary>
		internal Socket() {

		}

		/// <summary>
		/// An explicit implementation, so it runs only when the wrapper is used as IDisposable, for
		/// example in a using statement. The null check lets an empty wrapper be disposed without
		/// error. The platform's public Dispose is called directly, without reflection, so its
		/// exceptions are not translated.
		/// </summary>
		void IDisposable.Dispose() {
			if (NativeSocket != null)
				((IDisposable)NativeSocket).Dispose();
		}

		/// <summary>
		/// Replaces the held platform socket with obj without disposing the previous one or
		/// checking obj's type. The next member call works on whatever was stored.
		/// </summary>
		void IWrapper.SetWrappedObject(object obj) {
			NativeSocket = obj;
		}
		/// <summary>
		/// Returns the held platform socket itself, possibly null. Other wrappers use this to pass
		/// the platform object into platform calls, as BeginAccept does with acceptSocket.
		/// </summary>
		object IWrapper.GetWrappedObject() {
			return NativeSocket;
		}
	}
}
