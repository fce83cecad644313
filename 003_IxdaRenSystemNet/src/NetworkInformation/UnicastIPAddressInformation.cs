/*
 * Exposes one unicast address entry of a network interface by forwarding each property read to the
 * platform object in wrappedObject, using members cached in ReflectionCache.ff. The lifetime
 * properties and IPv4Mask catch TargetInvocationException from the reflective call and rethrow its
 * inner exception in this library's terms. A cached exception type at slot 8 becomes an IxdaRen
 * SocketException carrying the error code read from it, a type at slot 0x1a becomes a WebException
 * with its status and response copied over, and anything else is rethrown unchanged. Instances
 * come from the internal constructor and get their platform object afterwards, either through
 * IWrapper.SetWrappedObject or by direct assignment, as the collection's indexer and CopyTo do.
 */
using Bridge;
using IxdaRen.System.Net;
using System;
using System.Reflection;

namespace IxdaRen.System.Net.NetworkInformation
{
    /// <summary>
    /// Wrapper around a platform unicast address object held in wrappedObject; every member forwards to that
    /// object by reflection, so wrappedObject must be set through IWrapper before any member is read.
    /// </summary>
    public class UnicastIPAddressInformation : IPAddressInformation, IWrapper
    {
        /// <summary>
        /// Returns the result of the cached member at slot 709 unboxed to long, and the cast
        /// succeeds only when the platform value is a boxed long.
        /// </summary>
        public virtual long AddressPreferredLifetime
        {
            get
            {
                // A null argument array stands for an empty argument list, which MethodBase.Invoke
                // accepts for members with no parameters.
                object[] parameters = null;
                try
                {
                    return (long) ReflectionCache.ff[709].Invoke(this.wrappedObject, parameters);
                }
                catch (TargetInvocationException exception)
                {
                    // TargetInvocationException only wraps what the platform member threw, so the
                    // inner exception is the one examined and rethrown, and the wrapper itself
                    // never reaches the caller.
                    Exception innerException = exception.InnerException;
                    // This is an exact type match rather than an assignability test, so a subclass
                    // of the slot-8 type falls through to the plain rethrow at the end.
                    if (innerException.GetType() == ReflectionCache.a[8])
                    {
                        // The error code comes from invoking cached member 216 on the platform
                        // exception. SetInnerException then keeps the platform exception reachable
                        // from the translated SocketException.
                        int errorCode = (int) ReflectionCache.ff[216].Invoke(innerException, null);
                        IxdaRen.System.Net.Sockets.SocketException exception4 = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        ExceptionExtensions.SetInnerException(exception4, innerException);
                        throw exception4;
                    }
                    if (innerException.GetType() == ReflectionCache.a[0x1a])
                    {
                        // The platform response is wrapped as a plain WebResponse here, not as
                        // HttpWebResponse the way WebException.Response does it. Null is passed as
                        // the inner exception, and the platform exception is attached afterwards
                        // by SetInnerException.
                        WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.ff[0x253].Invoke(innerException, null) };
                        WebExceptionStatus status = (WebExceptionStatus) ReflectionCache.ff[0x254].Invoke(innerException, null);
                        WebException exception3 = new WebException(innerException.Message, null, status, response);
                        ExceptionExtensions.SetInnerException(exception3, innerException);
                        throw exception3;
                    }
                    // throw innerException restarts the stack trace of the platform exception at
                    // this line.
                    throw innerException;
                }
            }
        }
        /// <summary>
        /// Follows the same call-and-translate pattern as AddressPreferredLifetime, reading cached
        /// member 710 and unboxing it to long.
        /// </summary>
        public virtual long AddressValidLifetime
        {
            get
            {
                object[] parameters = null;
                try
                {
                    return (long) ReflectionCache.ff[710].Invoke(this.wrappedObject, parameters);
                }
                catch (TargetInvocationException exception)
                {
                    Exception innerException = exception.InnerException;
                    if (innerException.GetType() == ReflectionCache.a[8])
                    {
                        int errorCode = (int) ReflectionCache.ff[216].Invoke(innerException, null);
                        IxdaRen.System.Net.Sockets.SocketException exception4 = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        ExceptionExtensions.SetInnerException(exception4, innerException);
                        throw exception4;
                    }
                    if (innerException.GetType() == ReflectionCache.a[0x1a])
                    {
                        WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.ff[0x253].Invoke(innerException, null) };
                        WebExceptionStatus status = (WebExceptionStatus) ReflectionCache.ff[0x254].Invoke(innerException, null);
                        WebException exception3 = new WebException(innerException.Message, null, status, response);
                        ExceptionExtensions.SetInnerException(exception3, innerException);
                        throw exception3;
                    }
                    throw innerException;
                }
            }
        }
        /// <summary>
        /// Reads cached member 711, and its exception translation matches the other two lifetime
        /// properties.
        /// </summary>
        public virtual long DhcpLeaseLifetime
        {
            get
            {
                object[] parameters = null;
                try
                {
                    return (long) ReflectionCache.ff[711].Invoke(this.wrappedObject, parameters);
                }
                catch (TargetInvocationException exception)
                {
                    Exception innerException = exception.InnerException;
                    if (innerException.GetType() == ReflectionCache.a[8])
                    {
                        int errorCode = (int) ReflectionCache.ff[216].Invoke(innerException, null);
                        IxdaRen.System.Net.Sockets.SocketException exception4 = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        ExceptionExtensions.SetInnerException(exception4, innerException);
                        throw exception4;
                    }
                    if (innerException.GetType() == ReflectionCache.a[0x1a])
                    {
                        WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.ff[0x253].Invoke(innerException, null) };
                        WebExceptionStatus status = (WebExceptionStatus) ReflectionCache.ff[0x254].Invoke(innerException, null);
                        WebException exception3 = new WebException(innerException.Message, null, status, response);
                        ExceptionExtensions.SetInnerException(exception3, innerException);
                        throw exception3;
                    }
                    throw innerException;
                }
            }
        }
        /// <summary>
        /// This getter has no try/catch, so a failing reflective call reaches the caller as a raw
        /// TargetInvocationException. Enum.ToObject maps the boxed platform value by its integer,
        /// so a platform value of 3 yields the DuplicateAddressDetectionState member whose value is
        /// 3.
        /// </summary>
        public virtual DuplicateAddressDetectionState DuplicateAddressDetectionState
        {
            get
            {
                return (DuplicateAddressDetectionState) Enum.ToObject(typeof(DuplicateAddressDetectionState), ReflectionCache.ff[712].Invoke(this.wrappedObject, null));
            }
        }
        /// <summary>
        /// Unlike the lifetimes, the result is rewrapped rather than unboxed: a new IPAddress gets
        /// the platform address as its NativeObject. A null platform result still yields an
        /// IPAddress wrapper, with NativeObject set to null.
        /// </summary>
        public virtual IPAddress IPv4Mask
        {
            get
            {
                object[] parameters = null;
                object obj2;
                try
                {
                    obj2 = ReflectionCache.ff[713].Invoke(this.wrappedObject, parameters);
                }
                catch (TargetInvocationException exception)
                {
                    Exception innerException = exception.InnerException;
                    if (innerException.GetType() == ReflectionCache.a[8])
                    {
                        int errorCode = (int) ReflectionCache.ff[216].Invoke(innerException, null);
                        IxdaRen.System.Net.Sockets.SocketException exception4 = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        ExceptionExtensions.SetInnerException(exception4, innerException);
                        throw exception4;
                    }
                    if (innerException.GetType() == ReflectionCache.a[0x1a])
                    {
                        WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.ff[0x253].Invoke(innerException, null) };
                        WebExceptionStatus status = (WebExceptionStatus) ReflectionCache.ff[0x254].Invoke(innerException, null);
                        WebException exception3 = new WebException(innerException.Message, null, status, response);
                        ExceptionExtensions.SetInnerException(exception3, innerException);
                        throw exception3;
                    }
                    throw innerException;
                }
                // NonPublic is included in the binding flags so that a non-public parameterless
                // constructor of IPAddress can also be used.
                IPAddress address = (IPAddress) Activator.CreateInstance(typeof(IPAddress), BindingFlags.NonPublic | (BindingFlags.Public | BindingFlags.Instance), null, null, null);
                address.NativeObject = obj2;
                return address;
            }
        }
        /// <summary>
        /// Like DuplicateAddressDetectionState, this uses no exception translation and maps the
        /// value through Enum.ToObject by its number, reading cached member 714.
        /// </summary>
        public virtual PrefixOrigin PrefixOrigin
        {
            get
            {
                return (PrefixOrigin) Enum.ToObject(typeof(PrefixOrigin), ReflectionCache.ff[714].Invoke(this.wrappedObject, null));
            }
        }
        /// <summary>
        /// Reads cached member 715 and maps its value by number into SuffixOrigin, with no
        /// exception translation.
        /// </summary>
        public virtual SuffixOrigin SuffixOrigin
        {
            get
            {
                return (SuffixOrigin) Enum.ToObject(typeof(SuffixOrigin), ReflectionCache.ff[715].Invoke(this.wrappedObject, null));
            }
        }

        /// <summary>
        /// The constructor is internal and empty, so wrappedObject stays unset until
        /// SetWrappedObject or a direct assignment gives it a platform object.
        /// </summary>
        internal UnicastIPAddressInformation()
        {
        }

        /// <summary>
        /// Replaces the platform object without a type check, so a wrong object only shows up when
        /// a property's reflective call fails.
        /// </summary>
        void IWrapper.SetWrappedObject(object obj)
        {
            this.wrappedObject = obj;
        }

        object IWrapper.GetWrappedObject()
        {
            return this.wrappedObject;
        }
    }
}
