/*
 * Mirrors a platform web exception held in NativeException while also being a real
 * InvalidOperationException that this library can throw and catch. Each constructor builds a
 * platform exception of the cached type at slot 0x1a by reflection from the same arguments.
 * Response, Status, GetObjectData and GetBaseException then forward to it through members cached
 * in ReflectionCache.ff. The base exception is built without arguments, so a constructor's message
 * and inner exception are stored only on the platform object. That same slot-0x1a type is what the
 * translation blocks in these files recognise, and they rebuild it as a WebException from its
 * message, status and response.
 */
using Bridge;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace IxdaRen.System.Net
{
    public class WebException : InvalidOperationException, ISerializable, IWrapper
    {
        /// <summary>
        /// Every constructor sets this field, and IWrapper.SetWrappedObject can replace it. Equals,
        /// GetHashCode, ToString and the forwarding members all dereference it.
        /// </summary>
        internal object NativeException;

        public WebException()
        {
            try
            {
                // NonPublic is included in the binding flags so that a non-public parameterless
                // constructor of the platform type also qualifies.
                this.NativeException = Activator.CreateInstance(ReflectionCache.a[0x1a], BindingFlags.NonPublic | (BindingFlags.Public | BindingFlags.Instance), null, null, null);
            }
            catch (TargetInvocationException exception)
            {
                // A platform constructor that fails is translated here. If it throws the slot-0x1a
                // type itself, the constructor ends by throwing a different, newly built
                // WebException.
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

        /// <summary>
        /// message is handed to the platform constructor unchanged, so how null or empty text is
        /// treated is up to that constructor.
        /// </summary>
        public WebException(string message)
        {
            try
            {
                object[] objArray2 = new object[] { message };
                this.NativeException = Activator.CreateInstance(ReflectionCache.a[0x1a], BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, objArray2, null);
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

        /// <summary>
        /// innerException is passed as given, and a wrapper from this library is not unwrapped to
        /// its platform object first. The catch block renames its locals because the parameter
        /// already uses the name innerException.
        /// </summary>
        public WebException(string message, Exception innerException)
        {
            try
            {
                object[] objArray2 = new object[] { message, innerException };
                this.NativeException = Activator.CreateInstance(ReflectionCache.a[0x1a], BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, objArray2, null);
            }
            catch (TargetInvocationException exception)
            {
                Exception exception3 = exception.InnerException;
                if (exception3.GetType() == ReflectionCache.a[8])
                {
                    int errorCode = (int) ReflectionCache.ff[216].Invoke(exception3, null);
                    IxdaRen.System.Net.Sockets.SocketException exception5 = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    ExceptionExtensions.SetInnerException(exception5, exception3);
                    throw exception5;
                }
                if (exception3.GetType() == ReflectionCache.a[0x1a])
                {
                    WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.ff[0x253].Invoke(exception3, null) };
                    WebExceptionStatus status = (WebExceptionStatus) ReflectionCache.ff[0x254].Invoke(exception3, null);
                    WebException exception4 = new WebException(exception3.Message, null, status, response);
                    ExceptionExtensions.SetInnerException(exception4, exception3);
                    throw exception4;
                }
                throw exception3;
            }
        }

        /// <summary>
        /// status is converted to the platform enum type at cached slot B[20] by its integer
        /// through Enum.ToObject. For example, a status with value 2 becomes the platform member
        /// with value 2.
        /// </summary>
        public WebException(string message, WebExceptionStatus status)
        {
            try
            {
                object[] objArray2 = new object[] { message, Enum.ToObject(ReflectionCache.B[20], status) };
                this.NativeException = Activator.CreateInstance(ReflectionCache.a[0x1a], BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, objArray2, null);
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
                    WebExceptionStatus status2 = (WebExceptionStatus) ReflectionCache.ff[0x254].Invoke(innerException, null);
                    WebException exception3 = new WebException(innerException.Message, null, status2, response);
                    ExceptionExtensions.SetInnerException(exception3, innerException);
                    throw exception3;
                }
                throw innerException;
            }
        }

        /// <summary>
        /// This is the full form, and every translation block in these files calls it with a null
        /// inner exception plus the status and response read from the platform exception.
        /// </summary>
        public WebException(string message, Exception innerException, WebExceptionStatus status, WebResponse response)
        {
            try
            {
                // The platform exception gets the platform response the wrapper holds; a null
                // response, or a wrapper around none, gives it no response.
                object[] objArray2 = new object[] { message, innerException, Enum.ToObject(ReflectionCache.B[20], status), response == null ? null : response.wrappedResponse };
                this.NativeException = Activator.CreateInstance(ReflectionCache.a[0x1a], BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, objArray2, null);
            }
            catch (TargetInvocationException exception)
            {
                Exception exception5 = exception.InnerException;
                if (exception5.GetType() == ReflectionCache.a[8])
                {
                    int errorCode = (int) ReflectionCache.ff[216].Invoke(exception5, null);
                    IxdaRen.System.Net.Sockets.SocketException exception4 = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    ExceptionExtensions.SetInnerException(exception4, exception5);
                    throw exception4;
                }
                if (exception5.GetType() == ReflectionCache.a[0x1a])
                {
                    WebResponse response2 = new WebResponse() { wrappedResponse = ReflectionCache.ff[0x253].Invoke(exception5, null) };
                    WebExceptionStatus status2 = (WebExceptionStatus) ReflectionCache.ff[0x254].Invoke(exception5, null);
                    WebException exception3 = new WebException(exception5.Message, null, status2, response2);
                    ExceptionExtensions.SetInnerException(exception3, exception5);
                    throw exception3;
                }
                throw exception5;
            }
        }

        /// <summary>
        /// Reads cached member 0x253, the same member the translation blocks use to fetch a
        /// platform exception's response.
        /// </summary>
        public WebResponse Response
        {
            get
            {
                object[] parameters = null;
                object obj2;
                try
                {
                    obj2 = ReflectionCache.ff[0x253].Invoke(this.NativeException, parameters);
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
                // Exact type check: only the platform HTTP response type gets an HttpWebResponse
                // wrapper, and anything else gets the base WebResponse wrapper. No response (as
                // for a refused connection) gives null, as the platform's own property does.
                if (obj2 == null) return null;
                if (obj2.GetType() == ReflectionCache.a[20])
                {
                    // Each read creates a new wrapper, so two reads return different objects
                    // around the same platform response.
                    HttpWebResponse response2 = (HttpWebResponse) Activator.CreateInstance(typeof(HttpWebResponse), BindingFlags.NonPublic | (BindingFlags.Public | BindingFlags.Instance), null, null, null);
                    response2.wrappedResponse = obj2;
                    return response2;
                }
                WebResponse response3 = (WebResponse) Activator.CreateInstance(typeof(WebResponse), BindingFlags.NonPublic | (BindingFlags.Public | BindingFlags.Instance), null, null, null);
                response3.wrappedResponse = obj2;
                return response3;
            }
        }

        /// <summary>
        /// This getter has no try/catch, so a failing call surfaces as TargetInvocationException.
        /// The result is the WebExceptionStatus member with the same numeric value as the platform
        /// one.
        /// </summary>
        public WebExceptionStatus Status
        {
            get
            {
                return (WebExceptionStatus) Enum.ToObject(typeof(WebExceptionStatus), ReflectionCache.ff[0x254].Invoke(this.NativeException, null));
            }
        }

        /// <summary>
        /// Serialization data is written by the platform exception, not by the
        /// InvalidOperationException base, so state held only on this wrapper is not included.
        /// </summary>
        public override void GetObjectData(SerializationInfo serializationInfo, StreamingContext streamingContext)
        {
            object[] parameters = new object[] { serializationInfo, streamingContext };
            try
            {
                ReflectionCache.ff[0x255].Invoke(this.NativeException, parameters);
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

        /// <summary>
        /// Any IWrapper argument is unwrapped first, so this object equals another wrapper around
        /// the same platform exception and also that platform exception itself, as decided by the
        /// platform object's Equals.
        /// </summary>
        public virtual bool Equals(object obj)
        {
            object obj2 = (obj is IWrapper) ? (obj as IWrapper).GetWrappedObject() : obj;
            return this.NativeException.Equals(obj2);
        }

        /// <summary>
        /// The result comes from the platform exception's chain, so it can be the platform
        /// exception itself rather than this wrapper.
        /// </summary>
        public virtual Exception GetBaseException()
        {
            try
            {
                return (Exception) ReflectionCache.ff[0x25f].Invoke(this.NativeException, null);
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

        /// <summary>
        /// The hash comes from the platform exception, which keeps it consistent with Equals.
        /// </summary>
        public virtual int GetHashCode()
        {
            return this.NativeException.GetHashCode();
        }

        /// <summary>
        /// The text is produced by the platform exception, so it includes the message that was
        /// given to the constructor.
        /// </summary>
        public virtual string ToString()
        {
            return this.NativeException.ToString();
        }

        /// <summary>
        /// Replacing the platform object changes what every member reports, and nothing checks that
        /// obj is of the slot-0x1a type.
        /// </summary>
        void IWrapper.SetWrappedObject(object obj)
        {
            this.NativeException = obj;
        }

        object IWrapper.GetWrappedObject()
        {
            return this.NativeException;
        }
    }
}
