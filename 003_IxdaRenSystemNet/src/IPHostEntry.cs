/*
 * Wraps a host-entry object of the type at ReflectionCache.Types[15], kept in handle, and forwards
 * AddressList, Aliases and HostName to it through cached reflection accessors. A
 * TargetInvocationException from these calls is translated the same way as in the endpoint
 * wrapper: a SocketException for an inner exception of exactly Types[8], a WebException for
 * exactly Types[26], and the bare inner exception otherwise. Addresses cross the boundary one
 * element at a time as IPAddress wrappers. String arrays and strings are handed over without
 * conversion.
 */
using Bridge;
using System;
using System.Reflection;

namespace IxdaRen.System.Net
{
    public class IPHostEntry : IWrapper
    {
        /// <summary>
        /// The wrapped native host entry that every property call runs against; it is set by the
        /// constructor or replaced through IWrapper.SetWrappedObject.
        /// </summary>
        internal object handle;
        public IPHostEntry()
        {
            try {
                // Creates the native entry with no arguments; Activator wraps any exception from
                // its constructor in TargetInvocationException, which the catch below translates.
                this.handle = Activator.CreateInstance(ReflectionCache.Types[15], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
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

        public IPAddress[] AddressList
        {
            get {
                object[] args = null; Array result;
                try {
                    // The native result is treated as a plain Array so its elements can be read
                    // with GetValue without naming their element type.
                    result = (Array)ReflectionCache.Methods[318].Invoke(this.handle, args);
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
                // Builds a new wrapper array of the same length. An empty native array gives an
                // empty result. With two native addresses, the loop makes two new IPAddress
                // wrappers at indexes 0 and 1, each holding the element at the same index.
                var addresses = new IPAddress[result.Length];
                for(int index = 0; index < result.Length; index++) {
                    // Uses IPAddress's nonpublic parameterless constructor so no native address is
                    // created before NativeObject is assigned.
                    addresses[index] = (IPAddress)Activator.CreateInstance(typeof(IPAddress), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, null, null);
                    addresses[index].NativeObject = result.GetValue(index);
                }
                return addresses;
            }

            set {
                // The native array is typed with element type Types[16], which must match what
                // Methods[319] accepts. Reading value.Length throws NullReferenceException for a
                // null array before any reflected call, so that failure is not translated.
                var nativeAddresses = Array.CreateInstance(ReflectionCache.Types[16], value.Length);
                for(int index = 0; index < nativeAddresses.Length; index++) {
                    // A null element throws NullReferenceException here, and SetValue throws
                    // InvalidCastException for a native object not assignable to Types[16]. Both
                    // happen before the try and reach the caller as they are.
                    nativeAddresses.SetValue(value[index].NativeObject, index);
                }
                object[] args;
                args = new object[] { nativeAddresses };
                try {
                    // Only the rebuilt native array is passed, so the wrapper array given by the
                    // caller is not handed to the wrapped object.
                    ReflectionCache.Methods[319].Invoke(this.handle, args);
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

        public string[] Aliases
        {
            get {
                object[] args = null;
                try {
                    // Casts the native result directly to string[], so callers get that array
                    // reference, not a wrapper or a copy made here.
                    return (string[])ReflectionCache.Methods[320].Invoke(this.handle, args);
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
                // The caller's array, or null, goes into the argument array unchanged; any
                // rejection comes from Methods[321] and is translated by the catch.
                args = new object[] { value };
                try {
                    ReflectionCache.Methods[321].Invoke(this.handle, args);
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
                }}
        }

        public string HostName
        {
            get {
                object[] args = null;
                try {
                    // Returns the native string as is, including null if Methods[322] returns
                    // null.
                    return (string)ReflectionCache.Methods[322].Invoke(this.handle, args);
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
                // The string, or null, is passed through unchanged; any check is left to
                // Methods[323].
                args = new object[] { value };
                try {
                    ReflectionCache.Methods[323].Invoke(this.handle, args);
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
                }}
        }

        /// <summary>
        /// SetWrappedObject replaces the handle with no type check, so a wrong object only fails on
        /// the next member call.
        /// </summary>
        void IWrapper.SetWrappedObject(object obj) { this.handle = obj; }
        /// <summary>
        /// Hands back the native entry; IPEndPoint.Equals calls this for any IWrapper argument and
        /// compares against the returned object.
        /// </summary>
        object IWrapper.GetWrappedObject() { return this.handle; }
    }
}
