/*
 * Exposes a network interface's addressing and DNS settings by forwarding each property read to a
 * native object held in WrappedInstance, calling methods taken by index from the shared
 * Bridge.ReflectionCache. Collection results are wrapped in this library's collection types, which
 * are built through their non-public constructors. Strings, booleans and the IPv4/IPv6 property
 * objects are returned as the native call gives them. Every property and Get method catches
 * TargetInvocationException and translates the underlying exception: two exact cached types are
 * rebuilt as this library's SocketException or WebException with the original attached, and any
 * other is rethrown as it is. WrappedInstance must be set through IWrapper.SetWrappedObject before
 * any member is used, because the internal constructor leaves it null.
 */
namespace IxdaRen.System.Net.NetworkInformation
{
	/// <summary>
	/// Implements Bridge.IWrapper so generic code can hand the native object in and read it back
	/// out without knowing this type. Members are virtual, so a subclass can override any forwarded
	/// read.
	/// </summary>
	public class IPInterfaceProperties : global::Bridge.IWrapper
	{
		/// <summary>
		/// The native object that every cached method is invoked on. It is null until
		/// IWrapper.SetWrappedObject runs, and until then each member passes a null target to its
		/// cached method.
		/// </summary>
		internal object WrappedInstance;
		/// <summary>
		/// Reads the native value through cached method 644 and always returns a new
		/// IPAddressInformationCollection wrapper, never null. If the native call returns null, the
		/// wrapper is still built and simply holds null.
		/// </summary>
		public virtual global::IxdaRen.System.Net.NetworkInformation.IPAddressInformationCollection AnycastAddresses
		{
			get
			{
				// The getter takes no parameters, and MethodBase.Invoke accepts a null argument
				// array for a parameterless call.
				object[] args = null;
				object result;
				// These locals are declared before the try so the nested catch branches can share
				// them. Only the branch that matches the exception assigns the locals it needs.
				global::System.Exception inner;
				int errorCode;
				global::IxdaRen.System.Net.Sockets.SocketException socketException;
				global::IxdaRen.System.Net.WebResponse response;
				global::IxdaRen.System.Net.WebExceptionStatus status;
				global::IxdaRen.System.Net.WebException webException;
				try
				{
					// MethodBase.Invoke wraps anything the target throws in a
					// TargetInvocationException, which is why the catch below handles only that
					// type and looks at its InnerException.
					result = global::Bridge.ReflectionCache.Methods[644].Invoke(this.WrappedInstance, args);
				}
				catch ( global::System.Reflection.TargetInvocationException invocationException )
				{
					// The exception the native getter actually threw. Everything below decides
					// which type the caller finally sees.
					inner = invocationException.InnerException;
					// ReferenceEquals on GetType is an exact type match. An exception derived from
					// cached type 8 does not take this branch and falls through to the later
					// checks.
					if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[8]) )
					{
						// The error code is read from the caught exception through cached method
						// 216 and unboxed to Int32. If that call returns anything other than a
						// boxed int, the cast throws InvalidCastException from inside this catch.
						errorCode = (global::System.Int32)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
						socketException = new global::IxdaRen.System.Net.Sockets.SocketException(errorCode);
						// Attaching the original keeps its message and stack reachable through
						// InnerException, so callers catching this library's SocketException can
						// still inspect the native failure.
						global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
						throw socketException;
					}
					else 
					{
						// The second exact-type check. It is reached only when the first one
						// fails, so an exception can never be translated both ways.
						if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[26]) )
						{
							// The response and status are read from the caught exception through
							// cached getters; the response is wrapped in this library's type and
							// the status converted to this library's enum.
							response = new global::IxdaRen.System.Net.WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.Methods[595].Invoke(inner, null) };
							status = (global::IxdaRen.System.Net.WebExceptionStatus)global::Bridge.ReflectionCache.Methods[596].Invoke(inner, null);
							// The new WebException copies the native message and is built with a
							// null inner exception; the original is attached by the next call
							// instead.
							webException = new global::IxdaRen.System.Net.WebException(inner.Message, null, status, response);
							global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
							throw webException;
						}
						else 
						{
							// Any other exception is thrown itself rather than the
							// TargetInvocationException, so callers see the native exception type
							// directly.
							throw inner;
						}
					}
				}
				// The BindingFlags include NonPublic so that a non-public parameterless
				// constructor is found. The null argument array selects that parameterless
				// constructor.
				global::IxdaRen.System.Net.NetworkInformation.IPAddressInformationCollection wrapper = (global::IxdaRen.System.Net.NetworkInformation.IPAddressInformationCollection)global::System.Activator.CreateInstance(typeof(global::IxdaRen.System.Net.NetworkInformation.IPAddressInformationCollection), global::System.Reflection.BindingFlags.Instance|global::System.Reflection.BindingFlags.Public|global::System.Reflection.BindingFlags.NonPublic, null, null, null);
				// The native collection is stored by reference in the wrapper's wrappedObject
				// field, so the wrapper reflects that object rather than a snapshot of it.
				wrapper.wrappedObject = result;
				return wrapper;
			}
			
		}
		
		/// <summary>
		/// Follows the same pattern as AnycastAddresses, using cached method 645 and an
		/// IPAddressCollection wrapper. A null native result still produces a non-null wrapper.
		/// </summary>
		public virtual global::IxdaRen.System.Net.NetworkInformation.IPAddressCollection DhcpServerAddresses
		{
			get
			{
				object[] args = null;
				object result;
				global::System.Exception inner;
				int errorCode;
				global::IxdaRen.System.Net.Sockets.SocketException socketException;
				global::IxdaRen.System.Net.WebResponse response;
				global::IxdaRen.System.Net.WebExceptionStatus status;
				global::IxdaRen.System.Net.WebException webException;
				try
				{
					result = global::Bridge.ReflectionCache.Methods[645].Invoke(this.WrappedInstance, args);
				}
				catch ( global::System.Reflection.TargetInvocationException invocationException )
				{
					inner = invocationException.InnerException;
					// An exact type match is required here, as in every other member, so
					// subclasses of cached type 8 are rethrown unchanged.
					if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[8]) )
					{
						errorCode = (global::System.Int32)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
						socketException = new global::IxdaRen.System.Net.Sockets.SocketException(errorCode);
						global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
						throw socketException;
					}
					else 
					{
						if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[26]) )
						{
							response = new global::IxdaRen.System.Net.WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.Methods[595].Invoke(inner, null) };
							status = (global::IxdaRen.System.Net.WebExceptionStatus)global::Bridge.ReflectionCache.Methods[596].Invoke(inner, null);
							// The WebException carries the converted status and the wrapped
							// response, so callers can inspect both without touching native types.
							webException = new global::IxdaRen.System.Net.WebException(inner.Message, null, status, response);
							global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
							throw webException;
						}
						else 
						{
							throw inner;
						}
					}
				}
				// IPAddressCollection is created through reflection rather than new, because its
				// constructor may be non-public.
				global::IxdaRen.System.Net.NetworkInformation.IPAddressCollection wrapper = (global::IxdaRen.System.Net.NetworkInformation.IPAddressCollection)global::System.Activator.CreateInstance(typeof(global::IxdaRen.System.Net.NetworkInformation.IPAddressCollection), global::System.Reflection.BindingFlags.Instance|global::System.Reflection.BindingFlags.Public|global::System.Reflection.BindingFlags.NonPublic, null, null, null);
				wrapper.wrappedObject = result;
				return wrapper;
			}
			
		}
		
		/// <summary>
		/// Reads cached method 646 and returns the result wrapped in an IPAddressCollection, which
		/// is the same wrapper type DhcpServerAddresses and WinsServersAddresses use.
		/// </summary>
		public virtual global::IxdaRen.System.Net.NetworkInformation.IPAddressCollection DnsAddresses
		{
			get
			{
				object[] args = null;
				object result;
				global::System.Exception inner;
				int errorCode;
				global::IxdaRen.System.Net.Sockets.SocketException socketException;
				global::IxdaRen.System.Net.WebResponse response;
				global::IxdaRen.System.Net.WebExceptionStatus status;
				global::IxdaRen.System.Net.WebException webException;
				try
				{
					result = global::Bridge.ReflectionCache.Methods[646].Invoke(this.WrappedInstance, args);
				}
				catch ( global::System.Reflection.TargetInvocationException invocationException )
				{
					inner = invocationException.InnerException;
					if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[8]) )
					{
						errorCode = (global::System.Int32)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
						socketException = new global::IxdaRen.System.Net.Sockets.SocketException(errorCode);
						global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
						throw socketException;
					}
					else 
					{
						if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[26]) )
						{
							response = new global::IxdaRen.System.Net.WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.Methods[595].Invoke(inner, null) };
							status = (global::IxdaRen.System.Net.WebExceptionStatus)global::Bridge.ReflectionCache.Methods[596].Invoke(inner, null);
							webException = new global::IxdaRen.System.Net.WebException(inner.Message, null, status, response);
							global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
							throw webException;
						}
						else 
						{
							throw inner;
						}
					}
				}
				// A fresh wrapper is created on every read, so two reads return distinct wrapper
				// objects even when the native collection is the same.
				global::IxdaRen.System.Net.NetworkInformation.IPAddressCollection wrapper = (global::IxdaRen.System.Net.NetworkInformation.IPAddressCollection)global::System.Activator.CreateInstance(typeof(global::IxdaRen.System.Net.NetworkInformation.IPAddressCollection), global::System.Reflection.BindingFlags.Instance|global::System.Reflection.BindingFlags.Public|global::System.Reflection.BindingFlags.NonPublic, null, null, null);
				wrapper.wrappedObject = result;
				return wrapper;
			}
			
		}
		
		/// <summary>
		/// Returns the native string directly from inside the try, with no wrapping step. A null
		/// native result is returned as null.
		/// </summary>
		public virtual string DnsSuffix
		{
			get
			{
				object[] args = null;
				global::System.Exception inner;
				int errorCode;
				global::IxdaRen.System.Net.Sockets.SocketException socketException;
				global::IxdaRen.System.Net.WebResponse response;
				global::IxdaRen.System.Net.WebExceptionStatus status;
				global::IxdaRen.System.Net.WebException webException;
				try
				{
					// The cast to String throws InvalidCastException if cached method 647 returns
					// a non-string. That exception is not a TargetInvocationException, so it
					// escapes the catch below.
					return (global::System.String)global::Bridge.ReflectionCache.Methods[647].Invoke(this.WrappedInstance, args);
				}
				catch ( global::System.Reflection.TargetInvocationException invocationException )
				{
					inner = invocationException.InnerException;
					if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[8]) )
					{
						errorCode = (global::System.Int32)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
						socketException = new global::IxdaRen.System.Net.Sockets.SocketException(errorCode);
						global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
						throw socketException;
					}
					else 
					{
						if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[26]) )
						{
							response = new global::IxdaRen.System.Net.WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.Methods[595].Invoke(inner, null) };
							status = (global::IxdaRen.System.Net.WebExceptionStatus)global::Bridge.ReflectionCache.Methods[596].Invoke(inner, null);
							webException = new global::IxdaRen.System.Net.WebException(inner.Message, null, status, response);
							global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
							throw webException;
						}
						else 
						{
							throw inner;
						}
					}
				}
				
			}
			
		}
		
		/// <summary>
		/// Follows the same pattern with cached method 648. GatewayIPAddressInformationCollection
		/// keeps its native object in a field named Inner rather than wrappedObject.
		/// </summary>
		public virtual global::IxdaRen.System.Net.NetworkInformation.GatewayIPAddressInformationCollection GatewayAddresses
		{
			get
			{
				object[] args = null;
				object result;
				global::System.Exception inner;
				int errorCode;
				global::IxdaRen.System.Net.Sockets.SocketException socketException;
				global::IxdaRen.System.Net.WebResponse response;
				global::IxdaRen.System.Net.WebExceptionStatus status;
				global::IxdaRen.System.Net.WebException webException;
				try
				{
					result = global::Bridge.ReflectionCache.Methods[648].Invoke(this.WrappedInstance, args);
				}
				catch ( global::System.Reflection.TargetInvocationException invocationException )
				{
					inner = invocationException.InnerException;
					if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[8]) )
					{
						errorCode = (global::System.Int32)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
						socketException = new global::IxdaRen.System.Net.Sockets.SocketException(errorCode);
						global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
						throw socketException;
					}
					else 
					{
						if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[26]) )
						{
							response = new global::IxdaRen.System.Net.WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.Methods[595].Invoke(inner, null) };
							status = (global::IxdaRen.System.Net.WebExceptionStatus)global::Bridge.ReflectionCache.Methods[596].Invoke(inner, null);
							webException = new global::IxdaRen.System.Net.WebException(inner.Message, null, status, response);
							global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
							throw webException;
						}
						else 
						{
							throw inner;
						}
					}
				}
				global::IxdaRen.System.Net.NetworkInformation.GatewayIPAddressInformationCollection wrapper = (global::IxdaRen.System.Net.NetworkInformation.GatewayIPAddressInformationCollection)global::System.Activator.CreateInstance(typeof(global::IxdaRen.System.Net.NetworkInformation.GatewayIPAddressInformationCollection), global::System.Reflection.BindingFlags.Instance|global::System.Reflection.BindingFlags.Public|global::System.Reflection.BindingFlags.NonPublic, null, null, null);
				// The wrapper's Inner field receives the native collection. This is the only field
				// this getter sets on it.
				wrapper.Inner = result;
				return wrapper;
			}
			
		}
		
		/// <summary>
		/// Unboxes the result of cached method 649 to Boolean. If the native call returns null,
		/// unboxing throws NullReferenceException, which the TargetInvocationException catch does
		/// not handle.
		/// </summary>
		public virtual global::System.Boolean IsDnsEnabled
		{
			get
			{
				object[] args = null;
				global::System.Exception inner;
				int errorCode;
				global::IxdaRen.System.Net.Sockets.SocketException socketException;
				global::IxdaRen.System.Net.WebResponse response;
				global::IxdaRen.System.Net.WebExceptionStatus status;
				global::IxdaRen.System.Net.WebException webException;
				try
				{
					// Returning from inside the try means only failures raised by the Invoke call
					// itself are translated.
					return (global::System.Boolean)global::Bridge.ReflectionCache.Methods[649].Invoke(this.WrappedInstance, args);
				}
				catch ( global::System.Reflection.TargetInvocationException invocationException )
				{
					inner = invocationException.InnerException;
					if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[8]) )
					{
						errorCode = (global::System.Int32)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
						socketException = new global::IxdaRen.System.Net.Sockets.SocketException(errorCode);
						global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
						throw socketException;
					}
					else 
					{
						if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[26]) )
						{
							response = new global::IxdaRen.System.Net.WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.Methods[595].Invoke(inner, null) };
							status = (global::IxdaRen.System.Net.WebExceptionStatus)global::Bridge.ReflectionCache.Methods[596].Invoke(inner, null);
							webException = new global::IxdaRen.System.Net.WebException(inner.Message, null, status, response);
							global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
							throw webException;
						}
						else 
						{
							throw inner;
						}
					}
				}
				
			}
			
		}
		
		/// <summary>
		/// Same shape as IsDnsEnabled, reading cached method 650. A null or non-Boolean native
		/// result again fails at the unboxing cast rather than in the native call.
		/// </summary>
		public virtual global::System.Boolean IsDynamicDnsEnabled
		{
			get
			{
				object[] args = null;
				global::System.Exception inner;
				int errorCode;
				global::IxdaRen.System.Net.Sockets.SocketException socketException;
				global::IxdaRen.System.Net.WebResponse response;
				global::IxdaRen.System.Net.WebExceptionStatus status;
				global::IxdaRen.System.Net.WebException webException;
				try
				{
					// The value is unboxed straight from the Invoke result. No wrapper is needed
					// because Boolean is shared with the platform.
					return (global::System.Boolean)global::Bridge.ReflectionCache.Methods[650].Invoke(this.WrappedInstance, args);
				}
				catch ( global::System.Reflection.TargetInvocationException invocationException )
				{
					inner = invocationException.InnerException;
					if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[8]) )
					{
						errorCode = (global::System.Int32)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
						socketException = new global::IxdaRen.System.Net.Sockets.SocketException(errorCode);
						global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
						throw socketException;
					}
					else 
					{
						if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[26]) )
						{
							response = new global::IxdaRen.System.Net.WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.Methods[595].Invoke(inner, null) };
							status = (global::IxdaRen.System.Net.WebExceptionStatus)global::Bridge.ReflectionCache.Methods[596].Invoke(inner, null);
							webException = new global::IxdaRen.System.Net.WebException(inner.Message, null, status, response);
							global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
							throw webException;
						}
						else 
						{
							throw inner;
						}
					}
				}
				
			}
			
		}
		
		/// <summary>
		/// Reads cached method 651 and wraps the result in a
		/// MulticastIPAddressInformationCollection, which is created through its non-public
		/// constructor.
		/// </summary>
		public virtual global::IxdaRen.System.Net.NetworkInformation.MulticastIPAddressInformationCollection MulticastAddresses
		{
			get
			{
				object[] args = null;
				object result;
				global::System.Exception inner;
				int errorCode;
				global::IxdaRen.System.Net.Sockets.SocketException socketException;
				global::IxdaRen.System.Net.WebResponse response;
				global::IxdaRen.System.Net.WebExceptionStatus status;
				global::IxdaRen.System.Net.WebException webException;
				try
				{
					result = global::Bridge.ReflectionCache.Methods[651].Invoke(this.WrappedInstance, args);
				}
				catch ( global::System.Reflection.TargetInvocationException invocationException )
				{
					inner = invocationException.InnerException;
					if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[8]) )
					{
						errorCode = (global::System.Int32)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
						socketException = new global::IxdaRen.System.Net.Sockets.SocketException(errorCode);
						global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
						throw socketException;
					}
					else 
					{
						if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[26]) )
						{
							response = new global::IxdaRen.System.Net.WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.Methods[595].Invoke(inner, null) };
							status = (global::IxdaRen.System.Net.WebExceptionStatus)global::Bridge.ReflectionCache.Methods[596].Invoke(inner, null);
							webException = new global::IxdaRen.System.Net.WebException(inner.Message, null, status, response);
							global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
							throw webException;
						}
						else 
						{
							throw inner;
						}
					}
				}
				global::IxdaRen.System.Net.NetworkInformation.MulticastIPAddressInformationCollection wrapper = (global::IxdaRen.System.Net.NetworkInformation.MulticastIPAddressInformationCollection)global::System.Activator.CreateInstance(typeof(global::IxdaRen.System.Net.NetworkInformation.MulticastIPAddressInformationCollection), global::System.Reflection.BindingFlags.Instance|global::System.Reflection.BindingFlags.Public|global::System.Reflection.BindingFlags.NonPublic, null, null, null);
				// This wrapper type names its native field WrappedInstance, so the assignment
				// targets that field on the new collection.
				wrapper.WrappedInstance = result;
				return wrapper;
			}
			
		}
		
		/// <summary>
		/// Reads cached method 652 and wraps the result in a UnicastIPAddressInformationCollection.
		/// As with the other collection getters, the returned object is never null.
		/// </summary>
		public virtual global::IxdaRen.System.Net.NetworkInformation.UnicastIPAddressInformationCollection UnicastAddresses
		{
			get
			{
				object[] args = null;
				object result;
				global::System.Exception inner;
				int errorCode;
				global::IxdaRen.System.Net.Sockets.SocketException socketException;
				global::IxdaRen.System.Net.WebResponse response;
				global::IxdaRen.System.Net.WebExceptionStatus status;
				global::IxdaRen.System.Net.WebException webException;
				try
				{
					result = global::Bridge.ReflectionCache.Methods[652].Invoke(this.WrappedInstance, args);
				}
				catch ( global::System.Reflection.TargetInvocationException invocationException )
				{
					inner = invocationException.InnerException;
					if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[8]) )
					{
						errorCode = (global::System.Int32)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
						socketException = new global::IxdaRen.System.Net.Sockets.SocketException(errorCode);
						global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
						throw socketException;
					}
					else 
					{
						if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[26]) )
						{
							response = new global::IxdaRen.System.Net.WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.Methods[595].Invoke(inner, null) };
							status = (global::IxdaRen.System.Net.WebExceptionStatus)global::Bridge.ReflectionCache.Methods[596].Invoke(inner, null);
							webException = new global::IxdaRen.System.Net.WebException(inner.Message, null, status, response);
							global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
							throw webException;
						}
						else 
						{
							throw inner;
						}
					}
				}
				global::IxdaRen.System.Net.NetworkInformation.UnicastIPAddressInformationCollection wrapper = (global::IxdaRen.System.Net.NetworkInformation.UnicastIPAddressInformationCollection)global::System.Activator.CreateInstance(typeof(global::IxdaRen.System.Net.NetworkInformation.UnicastIPAddressInformationCollection), global::System.Reflection.BindingFlags.Instance|global::System.Reflection.BindingFlags.Public|global::System.Reflection.BindingFlags.NonPublic, null, null, null);
				// The native collection goes into the wrapper's NativeCollection field, which is
				// this type's holder for the native object.
				wrapper.NativeCollection = result;
				return wrapper;
			}
			
		}
		
		/// <summary>
		/// Reads cached method 653 and wraps the result in an IPAddressCollection, the same type
		/// and field DnsAddresses uses.
		/// </summary>
		public virtual global::IxdaRen.System.Net.NetworkInformation.IPAddressCollection WinsServersAddresses
		{
			get
			{
				object[] args = null;
				object result;
				global::System.Exception inner;
				int errorCode;
				global::IxdaRen.System.Net.Sockets.SocketException socketException;
				global::IxdaRen.System.Net.WebResponse response;
				global::IxdaRen.System.Net.WebExceptionStatus status;
				global::IxdaRen.System.Net.WebException webException;
				try
				{
					result = global::Bridge.ReflectionCache.Methods[653].Invoke(this.WrappedInstance, args);
				}
				catch ( global::System.Reflection.TargetInvocationException invocationException )
				{
					inner = invocationException.InnerException;
					if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[8]) )
					{
						errorCode = (global::System.Int32)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
						socketException = new global::IxdaRen.System.Net.Sockets.SocketException(errorCode);
						global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
						throw socketException;
					}
					else 
					{
						if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[26]) )
						{
							response = new global::IxdaRen.System.Net.WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.Methods[595].Invoke(inner, null) };
							status = (global::IxdaRen.System.Net.WebExceptionStatus)global::Bridge.ReflectionCache.Methods[596].Invoke(inner, null);
							webException = new global::IxdaRen.System.Net.WebException(inner.Message, null, status, response);
							global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
							throw webException;
						}
						else 
						{
							throw inner;
						}
					}
				}
				global::IxdaRen.System.Net.NetworkInformation.IPAddressCollection wrapper = (global::IxdaRen.System.Net.NetworkInformation.IPAddressCollection)global::System.Activator.CreateInstance(typeof(global::IxdaRen.System.Net.NetworkInformation.IPAddressCollection), global::System.Reflection.BindingFlags.Instance|global::System.Reflection.BindingFlags.Public|global::System.Reflection.BindingFlags.NonPublic, null, null, null);
				// Stored by reference, so later changes to the native collection are visible
				// through the returned wrapper.
				wrapper.wrappedObject = result;
				return wrapper;
			}
			
		}
		
		/// <summary>
		/// Unlike the collection getters, this returns the platform's own IPv4InterfaceProperties
		/// type without wrapping it. The cast throws InvalidCastException if cached method 642
		/// returns another type.
		/// </summary>
		public virtual global::System.Net.NetworkInformation.IPv4InterfaceProperties GetIPv4Properties()
		{
			object[] args = null;
			try
			{
				// No args are passed because the native method takes no parameters.
				return (global::System.Net.NetworkInformation.IPv4InterfaceProperties)global::Bridge.ReflectionCache.Methods[642].Invoke(this.WrappedInstance, args);
			}
			catch ( global::System.Reflection.TargetInvocationException invocationException )
			{
				// Here the catch locals are declared inside the branches, which behaves the same
				// as the property getters' up-front declarations.
				global::System.Exception inner = invocationException.InnerException;
				if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[8]) )
				{
					int errorCode = (global::System.Int32)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
					global::IxdaRen.System.Net.Sockets.SocketException socketException = new global::IxdaRen.System.Net.Sockets.SocketException(errorCode);
					global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
					throw socketException;
				}
				else 
				{
					// A WebException match builds this library's WebException; anything matching
					// neither cached type is rethrown below.
					if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[26]) )
					{
						global::IxdaRen.System.Net.WebResponse response = new global::IxdaRen.System.Net.WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.Methods[595].Invoke(inner, null) };
						global::IxdaRen.System.Net.WebExceptionStatus status = (global::IxdaRen.System.Net.WebExceptionStatus)global::Bridge.ReflectionCache.Methods[596].Invoke(inner, null);
						global::IxdaRen.System.Net.WebException webException = new global::IxdaRen.System.Net.WebException(inner.Message, null, status, response);
						global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
						throw webException;
					}
					else 
					{
						throw inner;
					}
				}
			}
			
		}
		
		/// <summary>
		/// The IPv6 counterpart, calling cached method 643 and returning the platform
		/// IPv6InterfaceProperties as is.
		/// </summary>
		public virtual global::System.Net.NetworkInformation.IPv6InterfaceProperties GetIPv6Properties()
		{
			object[] args = null;
			try
			{
				return (global::System.Net.NetworkInformation.IPv6InterfaceProperties)global::Bridge.ReflectionCache.Methods[643].Invoke(this.WrappedInstance, args);
			}
			catch ( global::System.Reflection.TargetInvocationException invocationException )
			{
				global::System.Exception inner = invocationException.InnerException;
				if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[8]) )
				{
					int errorCode = (global::System.Int32)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
					global::IxdaRen.System.Net.Sockets.SocketException socketException = new global::IxdaRen.System.Net.Sockets.SocketException(errorCode);
					global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
					throw socketException;
				}
				else 
				{
					if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[26]) )
					{
						global::IxdaRen.System.Net.WebResponse response = new global::IxdaRen.System.Net.WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.Methods[595].Invoke(inner, null) };
						global::IxdaRen.System.Net.WebExceptionStatus status = (global::IxdaRen.System.Net.WebExceptionStatus)global::Bridge.ReflectionCache.Methods[596].Invoke(inner, null);
						global::IxdaRen.System.Net.WebException webException = new global::IxdaRen.System.Net.WebException(inner.Message, null, status, response);
						global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
						throw webException;
					}
					else 
					{
						// Rethrows the native exception object, so callers see its real type
						// instead of TargetInvocationException.
						throw inner;
					}
				}
			}
			
		}
		
		/// <summary>
		/// Internal, so code outside this assembly cannot construct the class directly. The new
		/// object does nothing useful until SetWrappedObject assigns WrappedInstance.
		/// </summary>
		internal IPInterfaceProperties()
		{
			
		}
		
		/// <summary>
		/// Explicit interface implementation, so it is callable only through an IWrapper reference.
		/// It replaces any earlier native object without checking its type.
		/// </summary>
		void global::Bridge.IWrapper.SetWrappedObject(object obj)
		{
			this.WrappedInstance = obj;
		}
		
		/// <summary>
		/// Returns the native object itself, which lets other wrappers unwrap this one;
		/// IPPacketInformation.Equals does this for any IWrapper comparand.
		/// </summary>
		global::System.Object global::Bridge.IWrapper.GetWrappedObject()
		{
			return this.WrappedInstance;
		}
		
	}
}
