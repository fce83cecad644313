// ReSharper disable InconsistentNaming
// ReSharper disable BuiltInTypeReferenceStyle
// ReSharper disable JoinDeclarationAndInitializer
// ReSharper disable PossibleNullReferenceException
#pragma warning disable 649, 414, 169

using System;
using System.Runtime.CompilerServices;
using System.Reflection;
using Bridge;

namespace IxdaRen.System.Net.Sockets {
	/// <summary>
	/// Datagram client wrapper that owns one inner object, created from the type at
	/// ReflectionCache.Types[12], and forwards every constructor, property and method to it by
	/// reflection. Arguments of the wrapper types IPEndPoint, IPAddress and Socket are replaced by
	/// their NativeObject or NativeSocket before the call. Results come back as plain values, byte
	/// arrays, IAsyncResult objects or, for Client, a fresh Socket wrapper. Each reflective call
	/// sits in the same try/catch, which unwraps TargetInvocationException and rethrows either a
	/// SocketException, a WebException or the inner exception itself.
	/// </summary>
	public class UdpClient : IDisposable, IWrapper {
		#region Fields

		/// <summary>
		/// The inner object every reflective call targets. It is set by the constructors and
		/// replaced by IWrapper.SetWrappedObject. The members below read it without a null check,
		/// except IDisposable.Dispose. If it is null, MethodInfo.Invoke on an instance method
		/// throws TargetException, which the catch blocks do not handle, so that exception reaches
		/// the caller unchanged.
		/// </summary>
		internal object innerClient;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates the inner object with no constructor arguments. Like the other constructors, it
		/// leaves innerClient unset if creation fails, and the exception escapes the constructor,
		/// so the caller never gets a half-built wrapper.
		/// </summary>
		public UdpClient() {
			try {
				// A null argument array makes Activator pick the parameterless constructor.
				// NonPublic is included in the binding flags, so a non-public constructor of the
				// inner type also qualifies. The binder and culture arguments are left null, so
				// the default binder matches constructors by the runtime types of the arguments.
				this.innerClient = Activator.CreateInstance(
					ReflectionCache.Types[12],
					BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public,
					null,
					null,
					null
				);
			} catch (TargetInvocationException e) {
				// Reflection wraps anything the inner code throws in TargetInvocationException.
				// The block below unwraps it so callers see socket-style or web-style exceptions
				// rather than a reflection wrapper. Only TargetInvocationException is caught.
				// Argument-mismatch or missing-member errors raised by reflection itself pass
				// through untouched.
				Exception reflectionException = e.InnerException;
				// The test uses GetType() ==, an exact type match. An exception whose type derives
				// from the type at ReflectionCache.Types[8], without being that type, falls
				// through to the final else and is rethrown as is.
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					// Method 216 is invoked on the caught exception itself, with no arguments. Its
					// boxed result must unbox to int, and that value becomes the error code of the
					// new SocketException.
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					// The new SocketException is built without an inner exception. The original is
					// attached afterwards through ExceptionExtensions.SetInnerException, so the
					// underlying details are still reachable from the exception the caller
					// catches.
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					// The web branch reads two values from the caught exception. The result of
					// method 595 is stored as wrappedResponse in a new WebResponse wrapper, and
					// this happens even when that result is null.
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					// The message is copied from the inner exception. The innerException argument
					// is passed as null because the original is attached on the next line through
					// SetInnerException, matching the socket branch.
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					// Any other exception type is rethrown without conversion. Callers therefore
					// see the inner exception object itself, not the TargetInvocationException.
					throw reflectionException;
				}
			}
		}

		/// <summary>
		/// Creates the inner object with an address family. The wrapper enum value is converted to
		/// the inner enum type before the constructor call, because the inner constructor expects
		/// its own enum type, not this library's.
		/// </summary>
		public UdpClient(AddressFamily family) {
			try {
				// Enum.ToObject maps by underlying numeric value. If family holds the number 23,
				// the argument becomes the member of ReflectionCache.EnumTypes[0] whose value is
				// 23. The conversion therefore depends on the two enums sharing numeric values,
				// and no name lookup is done.
				this.innerClient = Activator.CreateInstance(
					ReflectionCache.Types[12],
					BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public,
					null,
					new object[] { Enum.ToObject(ReflectionCache.EnumTypes[0], family) },
					null
				);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
		}

		/// <summary>
		/// The port is boxed as an int, and the default binder uses that runtime type to select the
		/// inner constructor that takes a single int. No range check happens here, so an
		/// out-of-range port is left for the inner constructor to reject.
		/// </summary>
		public UdpClient(int port) {
			try {
				this.innerClient = Activator.CreateInstance(
					ReflectionCache.Types[12],
					BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public,
					null,
					new object[] { port },
					null
				);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
		}

		/// <summary>
		/// Creates the inner client bound to localEP. localEP must not be null. Its NativeObject
		/// is read while the argument array is built, and a NullReferenceException there is not a
		/// TargetInvocationException, so it is not translated.
		/// </summary>
		public UdpClient(IPEndPoint localEP) {
			// Only the endpoint's NativeObject is passed, so the inner constructor receives the
			// underlying endpoint, not the wrapper. Later changes to the wrapper's NativeObject do
			// not affect the bound client.
			try {
				this.innerClient = Activator.CreateInstance(
					ReflectionCache.Types[12],
					BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public,
					null,
					new object[] { localEP.NativeObject },
					null
				);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
		}

		/// <summary>
		/// Combines the port constructor and the family conversion. The argument order of port
		/// first, then the converted enum value, has to match the inner constructor, or the default
		/// binder finds no match.
		/// </summary>
		public UdpClient(int port, AddressFamily family) {
			try {
				this.innerClient = Activator.CreateInstance(
					ReflectionCache.Types[12],
					BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public,
					null,
					new object[] { port, Enum.ToObject(ReflectionCache.EnumTypes[0], family) },
					null
				);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
		}

		/// <summary>
		/// The hostname and port go through unchanged, so any name resolution or connection attempt
		/// happens inside the inner constructor. Failures raised there arrive as
		/// TargetInvocationException and are translated below.
		/// </summary>
		public UdpClient(string hostname, int port) {
			try {
				this.innerClient = Activator.CreateInstance(
					ReflectionCache.Types[12],
					BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public,
					null,
					new object[] { hostname, port },
					null
				);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Protected, so only derived classes can read or change the inner client's active flag.
		/// Like the public properties below, it has no state of its own. Each get and set is a
		/// separate reflective call, methods 289 and 290, on innerClient.
		/// </summary>
		protected bool Active {
			get {
				object[] args = null;
				try {
					// The boxed result of method 289 must be a bool. A different boxed type would
					// make this unboxing cast throw InvalidCastException, which is outside what
					// the catch handles.
					return (bool) ReflectionCache.Methods[289].Invoke(innerClient, args);
				} catch (TargetInvocationException e) {
					Exception reflectionException = e.InnerException;
					if (reflectionException.GetType() == ReflectionCache.Types[8]) {
						int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
						SocketException socketException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(socketException, reflectionException);
						throw socketException;
					} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
						WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(webException, reflectionException);
						throw webException;
					} else {
						throw reflectionException;
					}
				}
			}
			set {
				// The setter boxes value into a one-element array. Reflection passes that array as
				// the single argument of method 290.
				object[] args = new object[] { value };
				try {
					ReflectionCache.Methods[290].Invoke(innerClient, args);
				} catch (TargetInvocationException e) {
					Exception reflectionException = e.InnerException;
					if (reflectionException.GetType() == ReflectionCache.Types[8]) {
						int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
						SocketException socketException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(socketException, reflectionException);
						throw socketException;
					} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
						WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(webException, reflectionException);
						throw webException;
					} else {
						throw reflectionException;
					}
				}
			}
		}

		/// <summary>
		/// Returns a Socket wrapper around the inner client's underlying socket, which is fetched
		/// by method 291.
		/// </summary>
		public Socket Client {
			get {
				object[] args = null;
				object __Socket;
				try {
					__Socket = ReflectionCache.Methods[291].Invoke(innerClient, args);
				} catch (TargetInvocationException e) {
					Exception reflectionException = e.InnerException;
					if (reflectionException.GetType() == ReflectionCache.Types[8]) {
						int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
						SocketException socketException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(socketException, reflectionException);
						throw socketException;
					} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
						WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(webException, reflectionException);
						throw webException;
					} else {
						throw reflectionException;
					}
				}
				// A new Socket wrapper is built on every read, through its parameterless
				// constructor, which may be non-public. Two reads therefore give two distinct
				// wrapper objects around whatever native socket the inner client returns.
				// Reference comparison between them does not tell whether they share a socket.
				Socket socket = (Socket)Activator.CreateInstance(
					typeof(Socket),
					BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public,
					null,
					null,
					null
				);
				// NativeSocket receives the raw result. If method 291 returns null, the caller
				// still gets a non-null Socket wrapper whose NativeSocket is null.
				socket.NativeSocket = __Socket;
				return socket;
			}
			set {
				// value must be non-null, because NativeSocket is read while the array is built,
				// before the try. Only the native socket is handed to method 292, so the Socket
				// wrapper itself is not kept by this class.
				object[] args = new object[] { value.NativeSocket };
				try {
					ReflectionCache.Methods[292].Invoke(innerClient, args);
				} catch (TargetInvocationException e) {
					Exception reflectionException = e.InnerException;
					if (reflectionException.GetType() == ReflectionCache.Types[8]) {
						int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
						SocketException socketException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(socketException, reflectionException);
						throw socketException;
					} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
						WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(webException, reflectionException);
						throw webException;
					} else {
						throw reflectionException;
					}
				}
			}
		}

		/// <summary>
		/// Read-only. Each read calls method 293 on the inner client and unboxes the result as an
		/// int. Nothing is cached, so the value reflects the inner client at the moment of the
		/// call.
		/// </summary>
		public int Available {
			get {
				object[] args = null;
				try {
					return (int) ReflectionCache.Methods[293].Invoke(innerClient, args);
				} catch (TargetInvocationException e) {
					Exception reflectionException = e.InnerException;
					if (reflectionException.GetType() == ReflectionCache.Types[8]) {
						int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
						SocketException socketException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(socketException, reflectionException);
						throw socketException;
					} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
						WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(webException, reflectionException);
						throw webException;
					} else {
						throw reflectionException;
					}
				}
			}
		}

		/// <summary>
		/// Backed by methods 294 (get) and 295 (set). Both directions pass a plain bool, so no
		/// conversion is needed beyond boxing.
		/// </summary>
		public bool DontFragment {
			get {
				object[] args = null;
				try {
					return (bool) ReflectionCache.Methods[294].Invoke(innerClient, args);
				} catch (TargetInvocationException e) {
					Exception reflectionException = e.InnerException;
					if (reflectionException.GetType() == ReflectionCache.Types[8]) {
						int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
						SocketException socketException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(socketException, reflectionException);
						throw socketException;
					} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
						WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(webException, reflectionException);
						throw webException;
					} else {
						throw reflectionException;
					}
				}
			}
			set {
				object[] args = new object[] { value };
				try {
					ReflectionCache.Methods[295].Invoke(innerClient, args);
				} catch (TargetInvocationException e) {
					Exception reflectionException = e.InnerException;
					if (reflectionException.GetType() == ReflectionCache.Types[8]) {
						int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
						SocketException socketException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(socketException, reflectionException);
						throw socketException;
					} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
						WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(webException, reflectionException);
						throw webException;
					} else {
						throw reflectionException;
					}
				}
			}
		}

		/// <summary>
		/// Backed by methods 296 and 297. Like the other bool options, a failing set surfaces as a
		/// translated exception and leaves the wrapper unchanged, since the wrapper holds no copy
		/// of the flag.
		/// </summary>
		public bool EnableBroadcast {
			get {
				object[] args = null;
				try {
					return (bool) ReflectionCache.Methods[296].Invoke(innerClient, args);
				} catch (TargetInvocationException e) {
					Exception reflectionException = e.InnerException;
					if (reflectionException.GetType() == ReflectionCache.Types[8]) {
						int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
						SocketException socketException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(socketException, reflectionException);
						throw socketException;
					} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
						WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(webException, reflectionException);
						throw webException;
					} else {
						throw reflectionException;
					}
				}
			}
			set {
				object[] args = new object[] { value };
				try {
					ReflectionCache.Methods[297].Invoke(innerClient, args);
				} catch (TargetInvocationException e) {
					Exception reflectionException = e.InnerException;
					if (reflectionException.GetType() == ReflectionCache.Types[8]) {
						int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
						SocketException socketException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(socketException, reflectionException);
						throw socketException;
					} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
						WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(webException, reflectionException);
						throw webException;
					} else {
						throw reflectionException;
					}
				}
			}
		}

		/// <summary>
		/// Backed by methods 298 and 299. The value is read and written straight on the inner
		/// client, so it follows whatever ordering rules the inner client places on binding.
		/// </summary>
		public bool ExclusiveAddressUse {
			get {
				object[] args = null;
				try {
					return (bool) ReflectionCache.Methods[298].Invoke(innerClient, args);
				} catch (TargetInvocationException e) {
					Exception reflectionException = e.InnerException;
					if (reflectionException.GetType() == ReflectionCache.Types[8]) {
						int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
						SocketException socketException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(socketException, reflectionException);
						throw socketException;
					} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
						WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(webException, reflectionException);
						throw webException;
					} else {
						throw reflectionException;
					}
				}
			}
			set {
				object[] args = new object[] { value };
				try {
					ReflectionCache.Methods[299].Invoke(innerClient, args);
				} catch (TargetInvocationException e) {
					Exception reflectionException = e.InnerException;
					if (reflectionException.GetType() == ReflectionCache.Types[8]) {
						int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
						SocketException socketException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(socketException, reflectionException);
						throw socketException;
					} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
						WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(webException, reflectionException);
						throw webException;
					} else {
						throw reflectionException;
					}
				}
			}
		}

		/// <summary>
		/// Backed by methods 300 and 301, with the same boxing and exception translation as the
		/// other bool options.
		/// </summary>
		public bool MulticastLoopback {
			get {
				object[] args = null;
				try {
					return (bool) ReflectionCache.Methods[300].Invoke(innerClient, args);
				} catch (TargetInvocationException e) {
					Exception reflectionException = e.InnerException;
					if (reflectionException.GetType() == ReflectionCache.Types[8]) {
						int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
						SocketException socketException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(socketException, reflectionException);
						throw socketException;
					} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
						WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(webException, reflectionException);
						throw webException;
					} else {
						throw reflectionException;
					}
				}
			}
			set {
				object[] args = new object[] { value };
				try {
					ReflectionCache.Methods[301].Invoke(innerClient, args);
				} catch (TargetInvocationException e) {
					Exception reflectionException = e.InnerException;
					if (reflectionException.GetType() == ReflectionCache.Types[8]) {
						int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
						SocketException socketException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(socketException, reflectionException);
						throw socketException;
					} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
						WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(webException, reflectionException);
						throw webException;
					} else {
						throw reflectionException;
					}
				}
			}
		}

		/// <summary>
		/// Backed by methods 302 and 303. Unboxing in the getter needs the returned object to be a
		/// boxed short exactly. The setter boxes a short, so the inner setter must take a short for
		/// the default binder to match.
		/// </summary>
		public short Ttl {
			get {
				object[] args = null;
				try {
					return (short) ReflectionCache.Methods[302].Invoke(innerClient, args);
				} catch (TargetInvocationException e) {
					Exception reflectionException = e.InnerException;
					if (reflectionException.GetType() == ReflectionCache.Types[8]) {
						int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
						SocketException socketException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(socketException, reflectionException);
						throw socketException;
					} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
						WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(webException, reflectionException);
						throw webException;
					} else {
						throw reflectionException;
					}
				}
			}
			set {
				object[] args = new object[] { value };
				try {
					ReflectionCache.Methods[303].Invoke(innerClient, args);
				} catch (TargetInvocationException e) {
					Exception reflectionException = e.InnerException;
					if (reflectionException.GetType() == ReflectionCache.Types[8]) {
						int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
						SocketException socketException = new SocketException(errorCode);
						ExceptionExtensions.SetInnerException(socketException, reflectionException);
						throw socketException;
					} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
						WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
						WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
						WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
						ExceptionExtensions.SetInnerException(webException, reflectionException);
						throw webException;
					} else {
						throw reflectionException;
					}
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Forwards to method 269 with no arguments. It does not clear innerClient, so after Close
		/// the wrapper still holds the same inner object, and later calls go to it.
		/// </summary>
		public void Close() {
			object[] args = null;
			try {
				ReflectionCache.Methods[269].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
		}

		/// <summary>
		/// endPoint must not be null. Its NativeObject is read before the try.
		/// </summary>
		public void Connect(IPEndPoint endPoint) {
			// The wrapper's NativeObject, not the IPEndPoint wrapper, goes into the argument array
			// for method 270.
			object[] args = new object[] { endPoint.NativeObject };
			try {
				ReflectionCache.Methods[270].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
		}

		/// <summary>
		/// addr must be non-null, because its NativeObject is read while args is built, outside the
		/// try. A NullReferenceException there escapes without translation. The port is passed
		/// unchecked to method 271.
		/// </summary>
		public void Connect(IPAddress addr, int port) {
			object[] args = new object[] { addr.NativeObject, port };
			try {
				ReflectionCache.Methods[271].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
		}

		/// <summary>
		/// Passes both values unchanged to method 272. Any name lookup happens inside the inner
		/// client, and a failure there arrives as TargetInvocationException and is translated.
		/// </summary>
		public void Connect(string hostname, int port) {
			object[] args = new object[] { hostname, port };
			try {
				ReflectionCache.Methods[272].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
		}

		/// <summary>
		/// multicastAddr must be non-null, because NativeObject is read before the try. Only the
		/// native address reaches method 273.
		/// </summary>
		public void DropMulticastGroup(IPAddress multicastAddr) {
			object[] args = new object[] { multicastAddr.NativeObject };
			try {
				ReflectionCache.Methods[273].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
		}

		/// <summary>
		/// Here the int comes after the address and goes to method 274. Compare JoinMulticastGroup,
		/// where the overload taking an int first routes to 276. Argument order decides which inner
		/// overload is called.
		/// </summary>
		public void DropMulticastGroup(IPAddress multicastAddr, int ifindex) {
			object[] args = new object[] { multicastAddr.NativeObject, ifindex };
			try {
				ReflectionCache.Methods[274].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
		}

		/// <summary>
		/// The single-address join forwards the native address to method 275. multicastAddr must be
		/// non-null for the same reason as in the drop methods.
		/// </summary>
		public void JoinMulticastGroup(IPAddress multicastAddr) {
			object[] args = new object[] { multicastAddr.NativeObject };
			try {
				ReflectionCache.Methods[275].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
		}

		/// <summary>
		/// The int leads here and the address follows, matching method 276's parameter order.
		/// Swapping the order is a different C# overload and goes to a different inner method.
		/// </summary>
		public void JoinMulticastGroup(int ifindex, IPAddress multicastAddr) {
			object[] args = new object[] { ifindex, multicastAddr.NativeObject };
			try {
				ReflectionCache.Methods[276].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
		}

		/// <summary>
		/// Same parameter shape as DropMulticastGroup(IPAddress, int), but the int is forwarded to
		/// method 277 in the second position under the name timeToLive. An identical call shape
		/// means something different on join and on drop.
		/// </summary>
		public void JoinMulticastGroup(IPAddress multicastAddr, int timeToLive) {
			object[] args = new object[] { multicastAddr.NativeObject, timeToLive };
			try {
				ReflectionCache.Methods[277].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
		}

		/// <summary>
		/// Both addresses must be non-null, since each NativeObject is read before the try.
		/// </summary>
		public void JoinMulticastGroup(IPAddress multicastAddr, IPAddress localAddress) {
			// Both native addresses go to method 278 in the order given, multicast first and local
			// second.
			object[] args = new object[] { multicastAddr.NativeObject, localAddress.NativeObject };
			try {
				ReflectionCache.Methods[278].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
		}

		/// <summary>
		/// remoteEP must be non-null, because its NativeObject is read while args is built. The
		/// call blocks inside the inner client for as long as method 279 takes. The received bytes
		/// are returned as the array the inner method produced.
		/// </summary>
		public byte[] Receive(ref IPEndPoint remoteEP) {
			// The native endpoint sits in args[0] so reflection can pass it to method 279's
			// by-reference parameter. Reflection writes the updated value back into this same
			// array slot when the call returns.
			object[] args = new object[] { remoteEP.NativeObject };
			byte[] ret;
			try {
				ret = (byte[]) ReflectionCache.Methods[279].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
			// Copies the by-reference result back onto the caller's wrapper. For example, if
			// args[0] held endpoint A before the call and the inner method set it to endpoint B,
			// remoteEP.NativeObject now holds B. The wrapper instance is kept, and only its
			// NativeObject is replaced. When the inner call throws, this line is skipped and
			// remoteEP keeps its old native value.
			remoteEP.NativeObject = args[0];
			return ret;
		}

		/// <summary>
		/// dgram and bytes go through without checks. For example, a 1500-byte array with bytes =
		/// 10 passes 10 unchanged to method 280, and the int returned is whatever that method
		/// reports.
		/// </summary>
		public int Send(byte[] dgram, int bytes) {
			object[] args = new object[] { dgram, bytes };
			int ret;
			try {
				ret = (int) ReflectionCache.Methods[280].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
			return ret;
		}

		/// <summary>
		/// endPoint must be non-null, because its NativeObject is read before the try. It sits
		/// third in args, after the datagram and count, matching method 281.
		/// </summary>
		public int Send(byte[] dgram, int bytes, IPEndPoint endPoint) {
			object[] args = new object[] { dgram, bytes, endPoint.NativeObject };
			int ret;
			try {
				ret = (int) ReflectionCache.Methods[281].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
			return ret;
		}

		/// <summary>
		/// The hostname and port are forwarded as given. Resolution and any failure from it happen
		/// in method 282 and come back translated.
		/// </summary>
		public int Send(byte[] dgram, int bytes, string hostname, int port) {
			object[] args = new object[] { dgram, bytes, hostname, port };
			int ret;
			try {
				ret = (int) ReflectionCache.Methods[282].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
			return ret;
		}

		/// <summary>
		/// Starts an asynchronous send on the inner client through method 283. The callback and
		/// state go straight to the inner client, so the callback receives the inner client's
		/// IAsyncResult, whose AsyncState is the state passed here. That same object is returned to
		/// the caller.
		/// </summary>
		public IAsyncResult BeginSend(byte[] datagram, int bytes, AsyncCallback requestCallback, object state) {
			object[] args = new object[] { datagram, bytes, requestCallback, state };
			IAsyncResult ret;
			try {
				ret = (IAsyncResult) ReflectionCache.Methods[283].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
			return ret;
		}

		/// <summary>
		/// Same as the overload above, with the native endpoint inserted third. endPoint must be
		/// non-null, because it is read before the try.
		/// </summary>
		public IAsyncResult BeginSend(byte[] datagram, int bytes, IPEndPoint endPoint, AsyncCallback requestCallback, object state) {
			object[] args = new object[] { datagram, bytes, endPoint.NativeObject, requestCallback, state };
			IAsyncResult ret;
			try {
				ret = (IAsyncResult) ReflectionCache.Methods[284].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
			return ret;
		}

		/// <summary>
		/// The hostname and port sit between the count and the callback, matching method 285.
		/// Failures that method raises synchronously are translated here, before any callback runs.
		/// </summary>
		public IAsyncResult BeginSend(byte[] datagram, int bytes, string hostname, int port, AsyncCallback requestCallback, object state) {
			object[] args = new object[] { datagram, bytes, hostname, port, requestCallback, state };
			IAsyncResult ret;
			try {
				ret = (IAsyncResult) ReflectionCache.Methods[285].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
			return ret;
		}

		/// <summary>
		/// asyncResult is passed to method 286 unchanged, so it should be the object one of the
		/// BeginSend overloads returned for this same inner client. The int result is returned as
		/// is.
		/// </summary>
		public int EndSend(IAsyncResult asyncResult) {
			object[] args = new object[] { asyncResult };
			int ret;
			try {
				ret = (int) ReflectionCache.Methods[286].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
			return ret;
		}

		/// <summary>
		/// Forwards the callback and state to method 287 and returns the inner client's
		/// IAsyncResult unchanged. It pairs with EndReceive below.
		/// </summary>
		public IAsyncResult BeginReceive(AsyncCallback callback, object state) {
			object[] args = new object[] { callback, state };
			IAsyncResult ret;
			try {
				ret = (IAsyncResult) ReflectionCache.Methods[287].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
			return ret;
		}

		/// <summary>
		/// remoteEP must be non-null, because its NativeObject is read before the try. The native
		/// endpoint is placed at index 1 so that method 288 can fill its by-reference parameter.
		/// asyncResult should be the object BeginReceive returned.
		/// </summary>
		public byte[] EndReceive(IAsyncResult asyncResult, ref IPEndPoint remoteEP) {
			object[] args = new object[] { asyncResult, remoteEP.NativeObject };
			byte[] ret;
			try {
				ret = (byte[]) ReflectionCache.Methods[288].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
			// The by-reference endpoint comes back at index 1 here, because asyncResult occupies
			// index 0, unlike Receive. The caller's wrapper keeps its identity and gets the new
			// native endpoint, and this line is skipped when the inner call throws.
			remoteEP.NativeObject = args[1];
			return ret;
		}

		/// <summary>
		/// Forwards the disposing flag to method 304 on the inner client. It is separate from the
		/// explicit IDisposable.Dispose below, which disposes the inner object directly and does
		/// not go through this method.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			object[] args = new object[] { disposing };
			try {
				ReflectionCache.Methods[304].Invoke(innerClient, args);
			} catch (TargetInvocationException e) {
				Exception reflectionException = e.InnerException;
				if (reflectionException.GetType() == ReflectionCache.Types[8]) {
					int errorCode = (int) ReflectionCache.Methods[216].Invoke(reflectionException, null);
					SocketException socketException = new SocketException(errorCode);
					ExceptionExtensions.SetInnerException(socketException, reflectionException);
					throw socketException;
				} else if (reflectionException.GetType() == ReflectionCache.Types[26]) {
					WebResponse webResponse = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(reflectionException, null) };
					WebExceptionStatus webExceptionStatus = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(reflectionException, null);
					WebException webException = new WebException(reflectionException.Message, null, webExceptionStatus, webResponse);
					ExceptionExtensions.SetInnerException(webException, reflectionException);
					throw webException;
				} else {
					throw reflectionException;
				}
			}
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Explicit implementation, so it is reached only through an IDisposable reference, for
		/// example by a using statement. It does nothing when innerClient is null. Otherwise it
		/// casts the inner object to IDisposable and disposes it directly, so no reflection and no
		/// exception translation are involved. The cast throws InvalidCastException if the inner
		/// object is not IDisposable, and innerClient keeps its reference after disposal.
		/// </summary>
		void IDisposable.Dispose() {
			if (innerClient != null)
				((IDisposable)innerClient).Dispose();
		}

		#endregion

		#region IWrapper Members

		/// <summary>
		/// Replaces the inner object with no type or null check. Every later reflective call
		/// targets the new object, so it has to be of the type the cached methods belong to, or
		/// Invoke fails outside the translated path.
		/// </summary>
		void IWrapper.SetWrappedObject(object obj) {
			innerClient = obj;
		}

		/// <summary>
		/// Returns the current inner object itself, the same reference all forwarded calls use.
		/// </summary>
		object IWrapper.GetWrappedObject() {
			return innerClient;
		}

		#endregion
	}
}
