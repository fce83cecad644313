/*
 * Exposes a response object by forwarding its properties, Close, GetResponseStream and
 * GetObjectData to the object in wrappedResponse through ReflectionCache.ff entries, then
 * translating failures. Each of these members follows the same path: build an argument array,
 * invoke an entry on wrappedResponse, and on TargetInvocationException unwrap the inner exception
 * and rethrow it as this library's SocketException, as a rebuilt WebException, or unchanged. The
 * only shared state is wrappedResponse, which IWrapper.SetWrappedObject must set first. Headers
 * and the response inside a rebuilt WebException come back as fresh wrappers around the objects
 * the invoked code returns.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

namespace IxdaRen.System.Net {
	/// <summary>
	/// Forwards every member to the object held in wrappedResponse through cached reflection
	/// handles, so this type adds no state beyond that one reference. Until IWrapper.SetWrappedObject has
	/// been called, wrappedResponse is null and every forwarded member fails instead of returning a
	/// default.
	/// </summary>
	public class WebResponse : MarshalByRefObject, IDisposable, global::System.Runtime.Serialization.ISerializable, Bridge.IWrapper {
		/// <summary>
		/// The single target of all forwarding. It is read anew on each call, so replacing it
		/// through SetWrappedObject redirects every later call, and nothing here copies or locks
		/// it.
		/// </summary>
		internal object wrappedResponse;
		/// <summary>
		/// Virtual, so a subclass can replace the forwarding. The getter and setter use separate
		/// entries, 406 and 407.
		/// </summary>
		public virtual Int64 ContentLength {
		    get {
		        // An empty argument array stands for a call with no parameters.
		        object[] args = new object[0] { };
		        try {
		            // The result is unboxed straight to Int64, so a null result throws
		            // NullReferenceException and a boxed value of another numeric type throws
		            // InvalidCastException rather than converting.
		            return (Int64)global::Bridge.ReflectionCache.ff[406].Invoke(this.wrappedResponse, args);
		        } catch (global::System.Reflection.TargetInvocationException e) {
		            // Only TargetInvocationException is caught, so any other exception raised by
		            // Invoke itself reaches the caller untouched.
		            var inner = e.InnerException;
		            // Exact type equality, not assignability, so a subclass of the matched type
		            // falls through to the later checks. Example: if the code read on the next
		            // line is 42, the caller receives this library's SocketException(42) instead
		            // of the original.
		            if(inner.GetType() == global::Bridge.ReflectionCache.a[8]) {
		                int errorCode = (int)global::Bridge.ReflectionCache.ff[216].Invoke(inner, null);
		                IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
		                // The new exception's constructor takes only the code, so the original is
		                // handed to SetInnerException afterwards rather than at construction.
		                global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
		                throw socketException;
		            }
		            // Checked second. The branches are tried in order and the first exact match
		            // decides the thrown type.
		            if(inner.GetType() == global::Bridge.ReflectionCache.a[26]) {
		                // The framework response taken from the wrapped exception is wrapped in
		                // this library's type, so the rebuilt exception carries the same response.
		                WebResponse response = new WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.ff[595].Invoke(inner, null) };
		                // The status is read from the original and cast to WebExceptionStatus, and
		                // the message is copied from inner.Message, so both survive the rebuild.
		                WebExceptionStatus status = (WebExceptionStatus)global::Bridge.ReflectionCache.ff[596].Invoke(inner, null);
		                // The inner-exception argument is null here and the original is attached
		                // afterwards through SetInnerException, the same order as in the socket
		                // branch.
		                WebException webException = new WebException(inner.Message, null, status, response);
		                global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
		                throw webException;
		            }
		            // Any other failure is rethrown as the unwrapped exception itself, so callers
		            // never see the TargetInvocationException layer.
		            throw inner;
		        }
		    }
		    set {
		        // The value is boxed into a one-element array for the invoke.
		        object[] args = new object[] { value };
		        try {
		            global::Bridge.ReflectionCache.ff[407].Invoke(this.wrappedResponse, args);
		        } catch (global::System.Reflection.TargetInvocationException e) {
		            var inner = e.InnerException;
		            if(inner.GetType() == global::Bridge.ReflectionCache.a[8]) {
		                int errorCode = (int)global::Bridge.ReflectionCache.ff[216].Invoke(inner, null);
		                IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
		                global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
		                throw socketException;
		            }
		            if(inner.GetType() == global::Bridge.ReflectionCache.a[26]) {
		                WebResponse response = new WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.ff[595].Invoke(inner, null) };
		                WebExceptionStatus status = (WebExceptionStatus)global::Bridge.ReflectionCache.ff[596].Invoke(inner, null);
		                WebException webException = new WebException(inner.Message, null, status, response);
		                global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
		                throw webException;
		            }
		            throw inner;
		        }
		    }
		}
		public virtual String ContentType {
		    get {
		        object[] args = new object[0] { };
		        try {
		            // The reference cast lets a null result through as null, unlike the value-type
		            // properties, which throw on null.
		            return (String)global::Bridge.ReflectionCache.ff[408].Invoke(this.wrappedResponse, args);
		        } catch (global::System.Reflection.TargetInvocationException e) {
		            var inner = e.InnerException;
		            if(inner.GetType() == global::Bridge.ReflectionCache.a[8]) {
		                int errorCode = (int)global::Bridge.ReflectionCache.ff[216].Invoke(inner, null);
		                IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
		                global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
		                throw socketException;
		            }
		            if(inner.GetType() == global::Bridge.ReflectionCache.a[26]) {
		                WebResponse response = new WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.ff[595].Invoke(inner, null) };
		                WebExceptionStatus status = (WebExceptionStatus)global::Bridge.ReflectionCache.ff[596].Invoke(inner, null);
		                WebException webException = new WebException(inner.Message, null, status, response);
		                global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
		                throw webException;
		            }
		            throw inner;
		        }
		    }
		    set {
		        object[] args = new object[] { value };
		        
		        try {
		            // A null value is forwarded as is, since nothing here checks it before the
		            // invoke.
		            global::Bridge.ReflectionCache.ff[409].Invoke(this.wrappedResponse, args);
		        } catch (global::System.Reflection.TargetInvocationException e) {
		            var inner = e.InnerException;
		            if(inner.GetType() == global::Bridge.ReflectionCache.a[8]) {
		                int errorCode = (int)global::Bridge.ReflectionCache.ff[216].Invoke(inner, null);
		                IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
		                global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
		                throw socketException;
		            }
		            if(inner.GetType() == global::Bridge.ReflectionCache.a[26]) {
		                WebResponse response = new WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.ff[595].Invoke(inner, null) };
		                WebExceptionStatus status = (WebExceptionStatus)global::Bridge.ReflectionCache.ff[596].Invoke(inner, null);
		                WebException webException = new WebException(inner.Message, null, status, response);
		                global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
		                throw webException;
		            }
		            throw inner;
		        }
		    }
		}
		public virtual WebHeaderCollection Headers {
		    get {
		        object[] args = new object[0] { };
		        // Stays null only if the invoke fails, and every catch path throws, so the code
		        // below always sees the value the invoke returned, which may itself be null.
		        object result = null;
		        try {
		            result = global::Bridge.ReflectionCache.ff[410].Invoke(this.wrappedResponse, args);
		        } catch (global::System.Reflection.TargetInvocationException e) {
		            var inner = e.InnerException;
		            if(inner.GetType() == global::Bridge.ReflectionCache.a[8]) {
		                int errorCode = (int)global::Bridge.ReflectionCache.ff[216].Invoke(inner, null);
		                IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
		                global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
		                throw socketException;
		            }
		            if(inner.GetType() == global::Bridge.ReflectionCache.a[26]) {
		                WebResponse response = new WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.ff[595].Invoke(inner, null) };
		                WebExceptionStatus status = (WebExceptionStatus)global::Bridge.ReflectionCache.ff[596].Invoke(inner, null);
		                WebException webException = new WebException(inner.Message, null, status, response);
		                global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
		                throw webException;
		            }
		            throw inner;
		        }

		        // A new wrapper is built on every get through a parameterless constructor found
		        // with Public and NonPublic flags, so an internal constructor is found too. Two
		        // reads return two distinct objects, each wrapping what its own invoke returned.
		        var headers = typeof(WebHeaderCollection).GetConstructor(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, new Type[] { }, null).Invoke(new object[] { });
		        (headers as Bridge.IWrapper).SetWrappedObject(result);
		        return (headers as WebHeaderCollection);
		    }
		}
		public virtual Boolean IsFromCache {
		    get {
		        object[] args = new object[0] { };
		        try {
		            // Unboxed straight to Boolean, so a null or non-bool result throws instead of
		            // yielding false.
		            return (Boolean)global::Bridge.ReflectionCache.ff[411].Invoke(this.wrappedResponse, args);
		        } catch (global::System.Reflection.TargetInvocationException e) {
		            var inner = e.InnerException;
		            if(inner.GetType() == global::Bridge.ReflectionCache.a[8]) {
		                int errorCode = (int)global::Bridge.ReflectionCache.ff[216].Invoke(inner, null);
		                IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
		                global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
		                throw socketException;
		            }
		            if(inner.GetType() == global::Bridge.ReflectionCache.a[26]) {
		                WebResponse response = new WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.ff[595].Invoke(inner, null) };
		                WebExceptionStatus status = (WebExceptionStatus)global::Bridge.ReflectionCache.ff[596].Invoke(inner, null);
		                WebException webException = new WebException(inner.Message, null, status, response);
		                global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
		                throw webException;
		            }
		            throw inner;
		        }
		    }
		}
		public virtual Boolean IsMutuallyAuthenticated {
		    get {
		        object[] args = new object[0] { };
		        try {
		            // Same unboxing rule as IsFromCache: a null result throws rather than reading
		            // as false.
		            return (Boolean)global::Bridge.ReflectionCache.ff[412].Invoke(this.wrappedResponse, args);
		        } catch (global::System.Reflection.TargetInvocationException e) {
		            var inner = e.InnerException;
		            if(inner.GetType() == global::Bridge.ReflectionCache.a[8]) {
		                int errorCode = (int)global::Bridge.ReflectionCache.ff[216].Invoke(inner, null);
		                IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
		                global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
		                throw socketException;
		            }
		            if(inner.GetType() == global::Bridge.ReflectionCache.a[26]) {
		                WebResponse response = new WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.ff[595].Invoke(inner, null) };
		                WebExceptionStatus status = (WebExceptionStatus)global::Bridge.ReflectionCache.ff[596].Invoke(inner, null);
		                WebException webException = new WebException(inner.Message, null, status, response);
		                global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
		                throw webException;
		            }
		            throw inner;
		        }
		    }
		}
		public virtual Uri ResponseUri {
		    get {
		        object[] args = new object[0] { };
		        try {
		            // Cast to Uri, which passes a null result through unchanged.
		            return (Uri)global::Bridge.ReflectionCache.ff[413].Invoke(this.wrappedResponse, args);
		        } catch (global::System.Reflection.TargetInvocationException e) {
		            var inner = e.InnerException;
		            if(inner.GetType() == global::Bridge.ReflectionCache.a[8]) {
		                int errorCode = (int)global::Bridge.ReflectionCache.ff[216].Invoke(inner, null);
		                IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
		                global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
		                throw socketException;
		            }
		            if(inner.GetType() == global::Bridge.ReflectionCache.a[26]) {
		                WebResponse response = new WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.ff[595].Invoke(inner, null) };
		                WebExceptionStatus status = (WebExceptionStatus)global::Bridge.ReflectionCache.ff[596].Invoke(inner, null);
		                WebException webException = new WebException(inner.Message, null, status, response);
		                global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
		                throw webException;
		            }
		            throw inner;
		        }
		    }
		}
		/// <summary>
		/// Close goes through the same failure translation as the properties, unlike
		/// IDisposable.Dispose below, which calls the target directly.
		/// </summary>
		public virtual void Close() {
		    object[] args = new object[0] { };
		    try {
		        global::Bridge.ReflectionCache.ff[414].Invoke(this.wrappedResponse, args);
		    } catch (global::System.Reflection.TargetInvocationException e) {
		        var inner = e.InnerException;
		        if(inner.GetType() == global::Bridge.ReflectionCache.a[8]) {
		            int errorCode = (int)global::Bridge.ReflectionCache.ff[216].Invoke(inner, null);
		            IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
		            global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
		            throw socketException;
		        }
		        if(inner.GetType() == global::Bridge.ReflectionCache.a[26]) {
		            WebResponse response = new WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.ff[595].Invoke(inner, null) };
		            WebExceptionStatus status = (WebExceptionStatus)global::Bridge.ReflectionCache.ff[596].Invoke(inner, null);
		            WebException webException = new WebException(inner.Message, null, status, response);
		            global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
		            throw webException;
		        }
		        throw inner;
		    }
		}
		public virtual global::System.IO.Stream GetResponseStream() {
		    object[] args = new object[0] { };
		    try {
		        // The returned stream is handed back as is, with no wrapper, unlike Headers.
		        return (global::System.IO.Stream)global::Bridge.ReflectionCache.ff[415].Invoke(this.wrappedResponse, args);
		    } catch (global::System.Reflection.TargetInvocationException e) {
		        var inner = e.InnerException;
		        if(inner.GetType() == global::Bridge.ReflectionCache.a[8]) {
		            int errorCode = (int)global::Bridge.ReflectionCache.ff[216].Invoke(inner, null);
		            IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
		            global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
		            throw socketException;
		        }
		        if(inner.GetType() == global::Bridge.ReflectionCache.a[26]) {
		            WebResponse response = new WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.ff[595].Invoke(inner, null) };
		            WebExceptionStatus status = (WebExceptionStatus)global::Bridge.ReflectionCache.ff[596].Invoke(inner, null);
		            WebException webException = new WebException(inner.Message, null, status, response);
		            global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
		            throw webException;
		        }
		        throw inner;
		    }
		}
		/// <summary>
		/// Protected and virtual, so the explicit ISerializable implementation below runs any
		/// override. serializationInfo and streamingContext are forwarded in that order, with the
		/// struct context boxed into the array.
		/// </summary>
		virtual protected void GetObjectData(global::System.Runtime.Serialization.SerializationInfo serializationInfo, global::System.Runtime.Serialization.StreamingContext streamingContext) {
		    object[] args = new object[] { serializationInfo, streamingContext };
		    try {
		        global::Bridge.ReflectionCache.ff[416].Invoke(this.wrappedResponse, args);
		    } catch (global::System.Reflection.TargetInvocationException e) {
		        var inner = e.InnerException;
		        if(inner.GetType() == global::Bridge.ReflectionCache.a[8]) {
		            int errorCode = (int)global::Bridge.ReflectionCache.ff[216].Invoke(inner, null);
		            IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
		            global::Bridge.ExceptionExtensions.SetInnerException(socketException, inner);
		            throw socketException;
		        }
		        if(inner.GetType() == global::Bridge.ReflectionCache.a[26]) {
		            WebResponse response = new WebResponse() { wrappedResponse = global::Bridge.ReflectionCache.ff[595].Invoke(inner, null) };
		            WebExceptionStatus status = (WebExceptionStatus)global::Bridge.ReflectionCache.ff[596].Invoke(inner, null);
		            WebException webException = new WebException(inner.Message, null, status, response);
		            global::Bridge.ExceptionExtensions.SetInnerException(webException, inner);
		            throw webException;
		        }
		        throw inner;
		    }
		}
		/// <summary>
		/// The internal constructor leaves wrappedResponse null. Instances are only usable after
		/// IWrapper.SetWrappedObject supplies the target.
		/// </summary>
		internal WebResponse()
		{}
		/// <summary>
		/// Callers holding an ISerializable reference reach the protected virtual method above
		/// through this explicit implementation.
		/// </summary>
		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo serializationInfo, global::System.Runtime.Serialization.StreamingContext streamingContext) {
		    GetObjectData(serializationInfo, streamingContext);
		}
		void IDisposable.Dispose() {
		    // Skips the call when no target is set, so disposing an unwrapped instance does
		    // nothing. Otherwise the target is cast directly to IDisposable, which throws
		    // InvalidCastException if it does not implement that interface, and anything Dispose
		    // raises is passed on without translation. The field is not cleared, so a second
		    // Dispose calls the target again.
		    if (wrappedResponse != null) {
		        ((IDisposable)wrappedResponse).Dispose();
		    }
		}
	    /// <summary>
	    /// Replaces the target with no null or type check. Passing null puts the instance back in
	    /// the unusable state of a freshly constructed one.
	    /// </summary>
	    void Bridge.IWrapper.SetWrappedObject(object obj) {
	        this.wrappedResponse = obj;
	    }
		/// <summary>
		/// Returns the reference held in the field, which is null until SetWrappedObject has run.
		/// </summary>
		object Bridge.IWrapper.GetWrappedObject() {
		    return this.wrappedResponse;
		}
	}
}
