/*
 * Wraps a native packet-information value in this library's struct, forwarding the Address and
 * Interface reads and the == and != operators to methods held in the shared reflection cache.
 * Address comes back as this library's IPAddress wrapper around the native result, while Interface
 * is unboxed to an int. Equals and GetHashCode work directly on the wrapped object and unwrap any
 * IWrapper comparand first. Exceptions from reflected calls are translated as in the other
 * wrappers: two exact cached types become this library's SocketException or WebException, and
 * other exceptions are rethrown as they are.
 */
namespace IxdaRen.System.Net.Sockets
{
	/// <summary>
	/// A struct, so default(IPPacketInformation) has a null WrappedInstance. Copies of the struct
	/// share the same native object reference.
	/// </summary>
	public struct IPPacketInformation : global::Bridge.IWrapper
	{
		/// <summary>
		/// Holds the native object, which is boxed if it is a value type. Every forwarded member
		/// reads it.
		/// </summary>
		internal object WrappedInstance;
		/// <summary>
		/// Invokes cached method 4 on the native object and returns a new IPAddress wrapper holding
		/// the result. A null native address still yields a non-null wrapper.
		/// </summary>
		public global::IxdaRen.System.Net.IPAddress Address
		{
			get
			{
				object[] args = null;
				object result;
				global::System.Exception inner;
				int errorCode;
				SocketException socketException;
				global::IxdaRen.System.Net.WebResponse response;
				global::IxdaRen.System.Net.WebExceptionStatus status;
				global::IxdaRen.System.Net.WebException webException;
				try
				{
					// Any exception from the native getter arrives wrapped in
					// TargetInvocationException and is translated in the catch.
					result = global::Bridge.ReflectionCache.Methods[4].Invoke(this.WrappedInstance, args);
				}
				catch ( global::System.Reflection.TargetInvocationException invocationException )
				{
					inner = invocationException.InnerException;
					if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[8]) )
					{
						errorCode = (global::System.Int32)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
						socketException = new SocketException(errorCode);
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
				// The NonPublic flag lets Activator find IPAddress's non-public parameterless
				// constructor.
				global::IxdaRen.System.Net.IPAddress wrapper = (global::IxdaRen.System.Net.IPAddress)global::System.Activator.CreateInstance(typeof(global::IxdaRen.System.Net.IPAddress), global::System.Reflection.BindingFlags.Instance|global::System.Reflection.BindingFlags.Public|global::System.Reflection.BindingFlags.NonPublic, null, null, null);
				// IPAddress keeps its native object in NativeObject, which is set here by
				// reference.
				wrapper.NativeObject = result;
				return wrapper;
			}
			
		}
		
		/// <summary>
		/// Unboxes the result of cached method 5 to Int32. A null or non-int result throws at the
		/// cast, outside what the catch translates.
		/// </summary>
		public global::System.Int32 Interface
		{
			get
			{
				object[] args = null;
				try
				{
					return (global::System.Int32)global::Bridge.ReflectionCache.Methods[5].Invoke(this.WrappedInstance, args);
				}
				catch ( global::System.Reflection.TargetInvocationException invocationException )
				{
					global::System.Exception inner = invocationException.InnerException;
					if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[8]) )
					{
						int errorCode = (global::System.Int32)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
						SocketException socketException = new SocketException(errorCode);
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
							throw inner;
						}
					}
				}
				
			}
			
		}
		
		/// <summary>
		/// Compares native objects. An IWrapper comparand is unwrapped first, so two wrappers
		/// around the same native value are equal, and a raw native object also compares equal to
		/// its wrapper. On a default struct, WrappedInstance is null and this throws
		/// NullReferenceException.
		/// </summary>
		public override global::System.Boolean Equals(global::System.Object comparand)
		{
			object other = comparand is global::Bridge.IWrapper ? ((global::Bridge.IWrapper)comparand).GetWrappedObject() : comparand;
			return this.WrappedInstance.Equals(other);
		}
		
		/// <summary>
		/// Delegates to the native hash, so values that Equals treats as equal hash alike; a
		/// default struct throws NullReferenceException here too.
		/// </summary>
		public override global::System.Int32 GetHashCode()
		{
			return this.WrappedInstance.GetHashCode();
		}
		
		/// <summary>
		/// Calls cached method 8 with a null target, so it is invoked as a static method on the two
		/// native objects rather than on the wrappers.
		/// </summary>
		public static global::System.Boolean operator ==(global::IxdaRen.System.Net.Sockets.IPPacketInformation p1, global::IxdaRen.System.Net.Sockets.IPPacketInformation p2)
		{
			global::System.Object[] args;
			global::System.Boolean result;
			global::System.Exception inner;
			int errorCode;
			SocketException socketException;
			global::IxdaRen.System.Net.WebResponse response;
			global::IxdaRen.System.Net.WebExceptionStatus status;
			global::IxdaRen.System.Net.WebException webException;
			// The operands keep their order, p1 then p2, and match the native operator's
			// parameters.
			object[] operands = new object[2];
			operands[0] = p1.WrappedInstance;
			operands[1] = p2.WrappedInstance;
			args = operands;
			try
			{
				result = (global::System.Boolean)global::Bridge.ReflectionCache.Methods[8].Invoke(null, args);
			}
			catch ( global::System.Reflection.TargetInvocationException invocationException )
			{
				inner = invocationException.InnerException;
				if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[8]) )
				{
					errorCode = (global::System.Int32)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
					socketException = new SocketException(errorCode);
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
			
			return result;
		}
		
		/// <summary>
		/// Uses its own cached method 9 rather than negating ==, so its result comes straight from
		/// the native operator.
		/// </summary>
		public static global::System.Boolean operator !=(global::IxdaRen.System.Net.Sockets.IPPacketInformation p1, global::IxdaRen.System.Net.Sockets.IPPacketInformation p2)
		{
			global::System.Object[] args;
			global::System.Boolean result;
			global::System.Exception inner;
			int errorCode;
			SocketException socketException;
			global::IxdaRen.System.Net.WebResponse response;
			global::IxdaRen.System.Net.WebExceptionStatus status;
			global::IxdaRen.System.Net.WebException webException;
			object[] operands = new object[2];
			operands[0] = p1.WrappedInstance;
			operands[1] = p2.WrappedInstance;
			args = operands;
			try
			{
				result = (global::System.Boolean)global::Bridge.ReflectionCache.Methods[9].Invoke(null, args);
			}
			catch ( global::System.Reflection.TargetInvocationException invocationException )
			{
				inner = invocationException.InnerException;
				if ( object.ReferenceEquals(inner.GetType(), global::Bridge.ReflectionCache.Types[8]) )
				{
					errorCode = (global::System.Int32)global::Bridge.ReflectionCache.Methods[216].Invoke(inner, null);
					socketException = new SocketException(errorCode);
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
			
			return result;
		}
		
		/// <summary>
		/// When called through IWrapper on a boxed copy of this struct, only that box changes; the
		/// original variable keeps its old WrappedInstance.
		/// </summary>
		void global::Bridge.IWrapper.SetWrappedObject(object obj)
		{
			this.WrappedInstance = obj;
		}
		
		/// <summary>
		/// Returns the native object so Equals on another wrapper can compare against it.
		/// </summary>
		global::System.Object global::Bridge.IWrapper.GetWrappedObject()
		{
			return this.WrappedInstance;
		}
		
	}
}
