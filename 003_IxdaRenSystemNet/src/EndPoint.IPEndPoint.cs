/*
 * Wraps an endpoint object of the type at ReflectionCache.Types[14] and forwards its constructors,
 * properties and methods to that object through cached reflection handles, so callers hold IxdaRen
 * types while the wrapped object does the work. Around each forwarded call except AddressFamily, a
 * caught TargetInvocationException is translated. An inner exception of exactly Types[8] becomes a
 * SocketException with the error code read by Methods[216]. One of exactly Types[26] becomes a
 * WebException with a wrapped response and status. Anything else is rethrown bare. Returned native
 * objects are rewrapped through nonpublic parameterless constructors and then given their native
 * object.
 */
using System;
using System.Reflection;
using Bridge;

namespace IxdaRen.System.Net
{
    public class IPEndPoint : EndPoint, IWrapper
    {
        /// <summary>
        /// Bounds of a port number, 0 to 65535 inclusive, the range of a 16-bit unsigned value; the
        /// Port setter below does not compare against them itself.
        /// </summary>
        public const int MaxPort = 65535;
        public const int MinPort = 0;

        /// <summary>
        /// Unwraps the address to its NativeObject before building the argument array, so a null
        /// address throws NullReferenceException inside the try; the catch only handles
        /// TargetInvocationException, so that exception reaches the caller unchanged.
        /// </summary>
        public IPEndPoint(IPAddress address, int port)
        {
            try {
                // Activator binds the constructor by the runtime types of the arguments (native
                // address, int) and wraps any exception thrown by that constructor in
                // TargetInvocationException, which is why the catch below unwraps it.
                this.NativeObject = Activator.CreateInstance(ReflectionCache.Types[14], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { address.NativeObject, port }, null);
            } catch (TargetInvocationException e) {
                var inner = e.InnerException;
                // GetType() is compared for exact equality, so a subclass of Types[8] does not
                // match either branch and falls through to the bare rethrow.
                if(inner.GetType() == ReflectionCache.Types[8]) {
                    // Methods[216] is read on the inner exception itself; its result is unboxed to
                    // int and becomes the error code of the new SocketException.
                    var errorCode = (int)ReflectionCache.Methods[216].Invoke(inner, null);
                    var socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    ExceptionExtensions.SetInnerException(socketException, inner);
                    throw socketException;
                } else if(inner.GetType() == ReflectionCache.Types[26]) {
                    // The response and status are both read from the inner exception, and the
                    // original message is kept, so the WebException mirrors the native one while
                    // its inner exception points back to it.
                    var response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(inner, null) };
                    var status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(inner, null);
                    var webException = new WebException(inner.Message, null, status, response);
                    ExceptionExtensions.SetInnerException(webException, inner);
                    throw webException;
                }
                // Rethrows the inner exception rather than the TargetInvocationException, so
                // callers never see the reflection wrapper.
                throw inner;
            }
        }

        /// <summary>
        /// Same construction and translation as the address overload, but passes the long and the
        /// port unchanged; Activator therefore picks the native constructor taking (long, int).
        /// </summary>
        public IPEndPoint(long iaddr, int port)
        {
            try {
                this.NativeObject = Activator.CreateInstance(ReflectionCache.Types[14], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { iaddr, port }, null);
            } catch (TargetInvocationException e) {
                var inner = e.InnerException;
                if(inner.GetType() == ReflectionCache.Types[8]) {
                    var errorCode = (int)ReflectionCache.Methods[216].Invoke(inner, null);
                    var socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    ExceptionExtensions.SetInnerException(socketException, inner);
                    throw socketException;
                } else if(inner.GetType() == ReflectionCache.Types[26]) {
                    var response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(inner, null) };
                    var status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(inner, null);
                    var webException = new WebException(inner.Message, null, status, response);
                    ExceptionExtensions.SetInnerException(webException, inner);
                    throw webException;
                }
                throw inner;
            }
        }

        public IPAddress Address
        {
            // Each read calls Methods[308] on the wrapped object and builds a fresh IPAddress
            // wrapper around the result, so two reads return different wrapper instances around
            // the native values.
            get {
                object[] args = null; object result;
                try {
                    result = ReflectionCache.Methods[308].Invoke(this.NativeObject, args);
                } catch (TargetInvocationException e) {
                    var inner = e.InnerException;
                    if(inner.GetType() == ReflectionCache.Types[8]) {
                        var errorCode = (int)ReflectionCache.Methods[216].Invoke(inner, null);
                        var socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        ExceptionExtensions.SetInnerException(socketException, inner);
                        throw socketException;
                    } else if(inner.GetType() == ReflectionCache.Types[26]) {
                        var response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(inner, null) };
                        var status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(inner, null);
                        var webException = new WebException(inner.Message, null, status, response);
                        ExceptionExtensions.SetInnerException(webException, inner);
                        throw webException;
                    }
                    throw inner;
                }
                // Goes through the nonpublic parameterless constructor so no native address is
                // created; NativeObject is assigned on the next line instead.
                var address = (IPAddress)Activator.CreateInstance(typeof(IPAddress), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, null, null);
                address.NativeObject = result;
                return address;
            }

            set {
                object[] args;
                // The value is unwrapped before the try, so a null value throws
                // NullReferenceException without reaching Methods[309] and without translation.
                args = new object[] { value.NativeObject };
                try {
                    ReflectionCache.Methods[309].Invoke(this.NativeObject, args);
                } catch (TargetInvocationException e) {
                    var inner = e.InnerException;
                    if(inner.GetType() == ReflectionCache.Types[8]) {
                        var errorCode = (int)ReflectionCache.Methods[216].Invoke(inner, null);
                        var socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        ExceptionExtensions.SetInnerException(socketException, inner);
                        throw socketException;
                    } else if(inner.GetType() == ReflectionCache.Types[26]) {
                        var response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(inner, null) };
                        var status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(inner, null);
                        var webException = new WebException(inner.Message, null, status, response);
                        ExceptionExtensions.SetInnerException(webException, inner);
                        throw webException;
                    }
                    throw inner;
                }
            }
        }

        public override IxdaRen.System.Net.Sockets.AddressFamily AddressFamily
        {
            get {
                object[] args = null;
                // Has no try/catch, so a TargetInvocationException from Methods[310] reaches the
                // caller unwrapped. Enum.ToObject converts the boxed result by its numeric value,
                // so a number with no named AddressFamily member still yields an enum value rather
                // than throwing.
                var family = (IxdaRen.System.Net.Sockets.AddressFamily)Enum.ToObject(typeof(IxdaRen.System.Net.Sockets.AddressFamily), ReflectionCache.Methods[310].Invoke(this.NativeObject, args));
                return family;
            }
        }

        public int Port
        {
            get {
                object[] args = null;
                try {
                    // The boxed result of Methods[311] is unboxed directly to int.
                    return (int)ReflectionCache.Methods[311].Invoke(this.NativeObject, args);
                } catch (TargetInvocationException e) {
                    var inner = e.InnerException;
                    if(inner.GetType() == ReflectionCache.Types[8]) {
                        var errorCode = (int)ReflectionCache.Methods[216].Invoke(inner, null);
                        var socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        ExceptionExtensions.SetInnerException(socketException, inner);
                        throw socketException;
                    } else if(inner.GetType() == ReflectionCache.Types[26]) {
                        var response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(inner, null) };
                        var status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(inner, null);
                        var webException = new WebException(inner.Message, null, status, response);
                        ExceptionExtensions.SetInnerException(webException, inner);
                        throw webException;
                    }
                    throw inner;
                }
            }

            set {
                object[] args;
                // The int is boxed as is; a value such as 70000 is not checked against MaxPort
                // here, so whether it is rejected depends only on Methods[312].
                args = new object[] { value };
                try {
                    ReflectionCache.Methods[312].Invoke(this.NativeObject, args);
                } catch (TargetInvocationException e) {
                    var inner = e.InnerException;
                    if(inner.GetType() == ReflectionCache.Types[8]) {
                        var errorCode = (int)ReflectionCache.Methods[216].Invoke(inner, null);
                        var socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        ExceptionExtensions.SetInnerException(socketException, inner);
                        throw socketException;
                    } else if(inner.GetType() == ReflectionCache.Types[26]) {
                        var response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(inner, null) };
                        var status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(inner, null);
                        var webException = new WebException(inner.Message, null, status, response);
                        ExceptionExtensions.SetInnerException(webException, inner);
                        throw webException;
                    }
                    throw inner;
                }
            }
        }

        public override EndPoint Create(SocketAddress socketAddress)
        {
            object[] args;
            object result;
            // Passes the SocketAddress's Instance, so a null socketAddress throws
            // NullReferenceException before the reflected call, outside the translation.
            args = new object[] { socketAddress.Instance };
            try {
                result = ReflectionCache.Methods[313].Invoke(this.NativeObject, args);
            } catch (TargetInvocationException e) {
                var inner = e.InnerException;
                if(inner.GetType() == ReflectionCache.Types[8]) {
                    var errorCode = (int)ReflectionCache.Methods[216].Invoke(inner, null);
                    var socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    ExceptionExtensions.SetInnerException(socketException, inner);
                    throw socketException;
                } else if(inner.GetType() == ReflectionCache.Types[26]) {
                    var response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(inner, null) };
                    var status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(inner, null);
                    var webException = new WebException(inner.Message, null, status, response);
                    ExceptionExtensions.SetInnerException(webException, inner);
                    throw webException;
                }
                throw inner;
            }
            // Exact type match: a result whose type is Types[14] comes back as an IPEndPoint
            // wrapper with Address and Port available, while any other type, including a subclass
            // of Types[14], gets a plain EndPoint wrapper.
            if(result.GetType() == ReflectionCache.Types[14]) {
                var ipEndPoint = (IPEndPoint)Activator.CreateInstance(typeof(IPEndPoint), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, null, null);
                ipEndPoint.NativeObject = result;
                return ipEndPoint;
            }
            // Builds a base EndPoint through its nonpublic parameterless constructor, so the
            // result still carries the native object even when no specific wrapper type is chosen.
            var endPoint = (EndPoint)Activator.CreateInstance(typeof(EndPoint), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, null, null);
            endPoint.NativeObject = result;
            return endPoint;
        }

        public override SocketAddress Serialize()
        {
            object[] args = null;
            object result;
            try {
                result = ReflectionCache.Methods[314].Invoke(this.NativeObject, args);
            } catch (TargetInvocationException e) {
                var inner = e.InnerException;
                if(inner.GetType() == ReflectionCache.Types[8]) {
                    var errorCode = (int)ReflectionCache.Methods[216].Invoke(inner, null);
                    var socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    ExceptionExtensions.SetInnerException(socketException, inner);
                    throw socketException;
                } else if(inner.GetType() == ReflectionCache.Types[26]) {
                    var response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(inner, null) };
                    var status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(inner, null);
                    var webException = new WebException(inner.Message, null, status, response);
                    ExceptionExtensions.SetInnerException(webException, inner);
                    throw webException;
                }
                throw inner;
            }
            // The native result goes into SocketAddress.Instance, the same member Create reads, so
            // Serialize output can be passed straight back into Create.
            var socketAddress = (SocketAddress)Activator.CreateInstance(typeof(SocketAddress), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, null, null);
            socketAddress.Instance = result;
            return socketAddress;
        }

        public override string ToString() { return this.NativeObject.ToString(); }

        public override bool Equals(object obj)
        {
            // Unwraps any IWrapper argument to its native object, so two wrappers around equal
            // native objects compare equal, and a bare native object compares against this
            // wrapper's native object directly.
            var other = obj is IWrapper ? (obj as IWrapper).GetWrappedObject() : obj;
            return this.NativeObject.Equals(other);
        }

        /// <summary>
        /// Hashes the native object, matching Equals, which also compares native objects, so equal
        /// wrappers hash alike.
        /// </summary>
        public override int GetHashCode() { return this.NativeObject.GetHashCode(); }

        /// <summary>
        /// Leaves NativeObject unset; used with BindingFlags.NonPublic by Create and by the other
        /// wrappers' rewrapping code, which assign NativeObject right after.
        /// </summary>
        internal IPEndPoint() {}
        /// <summary>
        /// Replaces the native object with no type check; members then fail only when the reflected
        /// call rejects the object.
        /// </summary>
        void IWrapper.SetWrappedObject(object obj) { this.NativeObject = obj; }
        object IWrapper.GetWrappedObject() { return this.NativeObject; }
    }
}
