/*
 * Wraps a separate request object, held in NativeRequest, and reaches it only through reflection
 * slots in Bridge.ReflectionCache. Instance members pack their arguments into an object array,
 * call Invoke on the cached MethodInfo with NativeRequest as the target, and cast the boxed result
 * back. Static members call cached delegates instead and never need a target. When the target
 * throws, the failure is tested by exact type and rebuilt as the IxdaRen SocketException or a
 * WebException, with the original attached as inner exception; anything else is rethrown.
 * Responses and header collections come back inside wrapper objects, and NativeRequest must be set
 * through IWrapper.SetWrappedObject before any instance member is used.
 */
namespace IxdaRen.System.Net
{
    /// <summary>
    /// Derives from WebRequest, so code typed against that base reaches the overriding members here
    /// through virtual dispatch. Bridge.IWrapper lets outside code attach or read the wrapped
    /// request object. The Methods slot numbers used by the members rise in declaration order, from
    /// 436 to 521, with a getter and its setter on adjacent slots. Slots 461 to 464 and 478 to 479
    /// are not used in this class, and they fall where the static properties sit. The indices are
    /// fixed in ReflectionCache, so adding a member here does not shift them, and any new member
    /// needs its own slot there.
    /// </summary>
    public class HttpWebRequest :  WebRequest, global::System.Runtime.Serialization.ISerializable, Bridge.IWrapper
    {
        /// <summary>
        /// A string property whose getter calls slot 436 and whose setter calls slot 437 on
        /// NativeRequest; the wrapper keeps no copy of the value.
        /// </summary>
        public string Accept
        {
            get
            {
                // A getter passes an empty argument array because the target takes no parameters.
                // Invoke checks the array length against the target's parameter count, and a
                // mismatch throws TargetParameterCountException before the target runs, which the
                // catch below does not intercept.
                object[] _stubArgs = { };
                try {
                    // Invoke runs the method cached at slot 436 with NativeRequest as its target
                    // and returns a boxed object. The string cast succeeds on null, so a null from
                    // the target reaches the caller unchanged. If the target method itself throws,
                    // reflection wraps that failure in TargetInvocationException, which is why the
                    // catch below is keyed to that type alone.
                    return (string) Bridge.ReflectionCache.Methods[436].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    // MethodInfo.Invoke sets InnerException on each TargetInvocationException it
                    // raises for a throwing target, so exceptionType is the target's own
                    // exception. Everything below inspects that object, never the reflection
                    // wrapper.
                    global::System.Exception exceptionType = tie.InnerException;
                    // The test is exact equality with the type cached at Types[8], not an is
                    // check. An instance of a class derived from that type does not match and
                    // falls through to the second test and then to the plain rethrow.
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        // The error code is read by invoking slot 216 on the caught exception with
                        // no arguments. The result is unboxed straight to int, so that method must
                        // return a boxed int exactly; a boxed value of another integral type would
                        // make the cast throw InvalidCastException out of this catch block.
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        // Only the numeric code is passed to the constructor. For example, if slot
                        // 216 returns a boxed 10061, the new exception is built from 10061 and
                        // nothing else, and the message and stack of the caught exception are not
                        // handed over here.
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        // The caught exception is attached after construction through the helper,
                        // because the constructor call above passes only the code. The caller can
                        // still walk InnerException to reach the original, one level down. The
                        // TargetInvocationException itself is dropped and does not appear in that
                        // chain.
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        // Throwing from inside the catch ends the handler, so the Types[26] check
                        // below never sees an exception that already matched Types[8].
                        throw socketException;
                    }
                    // Second exact-type test, against the type cached at Types[26]. A match is
                    // rebuilt as a WebException with its response and status carried across.
                    // Because both tests compare exact types, their order only matters if the two
                    // slots ever held the same type.
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        // The response is pulled from the caught exception by invoking slot 595
                        // and stored in a WebResponse made with its public parameterless
                        // constructor. There is no null check, so a failure that carried no
                        // response still yields a wrapper, whose wrappedResponse is then null.
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        // The boxed value returned by slot 596 is cast to WebExceptionStatus, so
                        // the status is carried across by its number, not by its name.
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        // Only the message text of the caught exception goes into the new
                        // WebException, in the order message, inner exception, status, response.
                        // The inner exception argument is null here and is filled in on the next
                        // line.
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        // Attaching the original afterwards keeps the caught exception reachable
                        // through InnerException while the response travels separately in the new
                        // exception's response argument.
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    // An exception that matched neither cached type is rethrown as the unwrapped
                    // inner object, not as the TargetInvocationException. Callers therefore see
                    // the target's own exception type in that case.
                    throw exceptionType;
                }
            }
            // The setter uses the same shape as the getter, but it discards the result of the call
            // and passes the new value as the single argument.
            set
            {
                // The array boxes value for Invoke. A null string is passed through as null, and
                // any check on it is left to the target.
                object[] _stubArgs = { value };
                try {
                    // Nothing is stored locally: a later read of Accept goes back through slot
                    // 436, so it shows whatever the target kept, which is the only copy of the
                    // value.
                    Bridge.ReflectionCache.Methods[437].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    // The setter's own failures arrive exactly like the getter's, as the inner
                    // exception of the reflection wrapper, and go through the same two exact-type
                    // tests.
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A read-only property backed by slot 438. Only a getter is declared, so assigning Address
        /// does not compile.
        /// </summary>
        public global::System.Uri Address
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The cast is to the framework's own System.Uri, so the caller receives the
                    // very object the target returned, with no wrapper and no copy. Because a
                    // reference cast never copies, two reads may hand back one shared instance if
                    // the target keeps one.
                    return (global::System.Uri) Bridge.ReflectionCache.Methods[438].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A bool pair on slots 439 and 440. Both accessors forward straight to NativeRequest.
        /// </summary>
        public bool AllowAutoRedirect
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The cast to bool is an unboxing. If the target returned null, the unboxing
                    // throws NullReferenceException inside the try, and since that is not a
                    // TargetInvocationException it passes the catch untranslated.
                    return (bool) Bridge.ReflectionCache.Methods[439].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                // value is boxed into the array and unboxed again by Invoke for the target's
                // parameter. If that parameter does not accept a bool, Invoke throws
                // ArgumentException before the target runs, and that exception also bypasses the
                // translation below.
                object[] _stubArgs = { value };
                try {
                    // The setter's return value, if any, is discarded; only the state change on
                    // NativeRequest matters.
                    Bridge.ReflectionCache.Methods[440].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        // This handler has the same shape as the getter's. When slot 216 itself
                        // throws, the TargetInvocationException from that inner Invoke leaves this
                        // catch block instead of the IxdaRen SocketException.
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A bool pair on slots 441 and 442. A write through one slot is only visible to a read
        /// through the other if both refer to accessors of the same member on the target type.
        /// </summary>
        public bool AllowWriteStreamBuffering
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The boxed bool comes back through the same unboxing cast as
                    // AllowAutoRedirect, so a null result fails there in the same way.
                    return (bool) Bridge.ReflectionCache.Methods[441].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // The write reaches the target's setter at slot 442 and is not read back here;
                    // a caller that needs the stored value must read the property again.
                    Bridge.ReflectionCache.Methods[442].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// The only property whose values cross between two enum types. Both directions convert by
        /// numeric value with Enum.ToObject rather than by casting.
        /// </summary>
        public DecompressionMethods AutomaticDecompression
        {
            get
            {
                object[] _stubArgs = { };
                // The getter declares no try block, so when the method at slot 443 throws, the
                // caller receives the TargetInvocationException from Invoke directly, with the
                // target's exception only in its InnerException. Enum.ToObject turns the boxed
                // value from the target into a DecompressionMethods with the same number. For
                // example, a boxed underlying value 3 becomes a DecompressionMethods whose value
                // is 3, which matches flags by bit position, not by name.
                DecompressionMethods obj = (DecompressionMethods)global::System.Enum.ToObject(typeof(DecompressionMethods), Bridge.ReflectionCache.Methods[443]
                                       .Invoke(this.NativeRequest, _stubArgs));
                return obj;
            }
            set
            {
                // Before the try, the incoming value is rebuilt as the enum type cached at
                // EnumTypes[17], again by number. Invoke rejects an argument of a different enum
                // type with ArgumentException, so the conversion has to happen first. For example,
                // a local value with number 1 becomes the member with number 1 in that type. If
                // EnumTypes[17] is not an enum type, Enum.ToObject throws ArgumentException here,
                // before any translation applies.
                object[] _stubArgs = { global::System.Enum.ToObject(Bridge.ReflectionCache.EnumTypes[17], value) };
                try {
                    // The converted enum value reaches the setter at slot 444, which therefore
                    // sees its own enum type and never this assembly's DecompressionMethods.
                    Bridge.ReflectionCache.Methods[444].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// The certificate collection crosses unchanged in both directions: the getter casts to the
        /// framework type, and the setter passes the caller's object as is.
        /// </summary>
        public global::System.Security.Cryptography.X509Certificates.X509CertificateCollection ClientCertificates
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The returned reference is the object the target holds, so adding to or
                    // removing from the returned collection acts on the target's collection
                    // directly, without another call through slot 446.
                    return (global::System.Security.Cryptography.X509Certificates.X509CertificateCollection) Bridge.ReflectionCache.Methods[445].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // The caller's collection object itself is handed to slot 446, so later
                    // changes to it from the caller's side act on the object the target was given.
                    Bridge.ReflectionCache.Methods[446].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A string pair on slots 447 and 448. The wrapper stores nothing, so each read asks the
        /// target again.
        /// </summary>
        public string Connection
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // A null string from the target passes the cast unchanged, as in the other
                    // string getters.
                    return (string) Bridge.ReflectionCache.Methods[447].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // Any validation of the string happens on the target. A rejection arrives here
                    // as the inner exception and is rethrown unless it matches one of the two
                    // cached types.
                    Bridge.ReflectionCache.Methods[448].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// Overrides the WebRequest member, so code holding this object as a WebRequest also
        /// reaches slots 449 and 450, not the base behaviour.
        /// </summary>
        public override string ConnectionGroupName
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The string comes from slot 449; the base class's own implementation is never
                    // called by this override.
                    return (string) Bridge.ReflectionCache.Methods[449].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // The setter override forwards to slot 450 and does not call the base setter,
                    // so no state is kept in the WebRequest part of this object.
                    Bridge.ReflectionCache.Methods[450].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A long pair on slots 451 and 452, overriding the WebRequest member.
        /// </summary>
        public override long ContentLength
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // Unboxing to long needs the target to return a boxed long exactly. A boxed
                    // int would make this cast throw InvalidCastException, which escapes the catch
                    // below because it is not a TargetInvocationException. A null result throws
                    // NullReferenceException in the same way.
                    return (long) Bridge.ReflectionCache.Methods[451].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // The boxed long goes to slot 452. Any range check, such as refusing a
                    // negative length, is left to the target and comes back through the
                    // translation.
                    Bridge.ReflectionCache.Methods[452].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A string pair on slots 453 and 454, overriding the WebRequest member.
        /// </summary>
        public override string ContentType
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The value is read from the target each time, so this override never falls
                    // back to a value stored in the base class.
                    return (string) Bridge.ReflectionCache.Methods[453].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // The setter forwards the caller's string to slot 454 unchanged, null
                    // included.
                    Bridge.ReflectionCache.Methods[454].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// The delegate object crosses unchanged: the setter hands the caller's delegate to slot
        /// 456, and the getter returns whatever slot 455 yields, cast to HttpContinueDelegate.
        /// </summary>
        public global::System.Net.HttpContinueDelegate ContinueDelegate
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The cast fails with InvalidCastException if the target holds a delegate of a
                    // different type, and that failure is not translated because it is not a
                    // TargetInvocationException. A null delegate passes the cast.
                    return (global::System.Net.HttpContinueDelegate) Bridge.ReflectionCache.Methods[455].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // Because the delegate is handed over as is, the target decides whether and
                    // when it is called. This class does not wrap the call, so nothing the
                    // delegate throws passes through the translation here.
                    Bridge.ReflectionCache.Methods[456].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// The container crosses unchanged in both directions through slots 457 and 458, with no
        /// wrapper.
        /// </summary>
        public global::System.Net.CookieContainer CookieContainer
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The caller receives the target's own container instance, so cookies added
                    // through it are seen by the target without another call.
                    return (global::System.Net.CookieContainer) Bridge.ReflectionCache.Methods[457].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // Passing null is forwarded as null; what the target does with a null
                    // container is decided there.
                    Bridge.ReflectionCache.Methods[458].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// Overrides the WebRequest member. The credentials object is passed through slots 459 and
        /// 460 as the framework ICredentials, with no wrapper.
        /// </summary>
        public override global::System.Net.ICredentials Credentials
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The interface cast succeeds for any object implementing ICredentials and for
                    // null, so the concrete type chosen by the target reaches the caller
                    // unchanged.
                    return (global::System.Net.ICredentials) Bridge.ReflectionCache.Methods[459].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // The caller's credentials object is handed to the target by reference, not
                    // copied.
                    Bridge.ReflectionCache.Methods[460].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// Static, so there is no NativeRequest to call on. Reads and writes go through typed
        /// delegates held in ReflectionCache, and they work even before SetWrappedObject has run on
        /// any instance.
        /// </summary>
        public static global::System.Net.Cache.RequestCachePolicy DefaultCachePolicy
        {
            get
            {
                try {
                    // Invoke here is the delegate's own method, not MethodInfo.Invoke. It needs no
                    // argument array, and its result is accepted as RequestCachePolicy without a
                    // cast.
                    return Bridge.ReflectionCache.GetDefaultCachePolicy.Invoke();
                }
                catch (global::System.Exception exceptionType)
                {
                    // The catch takes any exception as raised by the delegate call and tests it
                    // directly, with no InnerException unwrapping. The same two exact-type checks
                    // as in the instance members follow.
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        // The WebException is rebuilt just as in the instance members. The
                        // response and status are still read from the caught exception through
                        // slots 595 and 596, which go through MethodInfo.Invoke.
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus)Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    // A bare throw rethrows the caught exception with its original stack trace.
                    // The instance members instead throw the unwrapped inner object by name.
                    throw;
                }
            }
            set
            {
                try {
                    // The setter delegate takes the typed value directly, so there is no boxing
                    // into an object array and no argument-count check by reflection.
                    Bridge.ReflectionCache.SetDefaultCachePolicy.Invoke(value);
                }
                catch (global::System.Exception exceptionType)
                {
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    // Unmatched exceptions leave unchanged, with their stack trace kept, as in the
                    // getter.
                    throw;
                }
            }
        }

        /// <summary>
        /// A static int property backed by delegates. It never touches NativeRequest and does not
        /// depend on any instance being wrapped.
        /// </summary>
        public static int DefaultMaximumErrorResponseLength
        {
            get
            {
                try {
                    // The delegate returns an int directly, so there is no unboxing step that
                    // could fail the way the instance int getters can.
                    return Bridge.ReflectionCache.GetDefaultMaximumErrorResponseLength.Invoke();
                }
                catch (global::System.Exception exceptionType)
                {
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus)Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw;
                }
            }
            set
            {
                try {
                    // The value goes straight to the setter delegate. Any refusal of it, for
                    // example of an out-of-range number, comes back through the catch below.
                    Bridge.ReflectionCache.SetDefaultMaximumErrorResponseLength.Invoke(value);
                }
                catch (global::System.Exception exceptionType)
                {
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw;
                }
            }
        }

        /// <summary>
        /// A string pair on slots 465 and 466. The numbering continues after the gap left where the
        /// two static properties above sit.
        /// </summary>
        public string Expect
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // As in the other string getters, a null result is returned as null.
                    return (string) Bridge.ReflectionCache.Methods[465].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // The string is forwarded unchanged to slot 466, and the target alone decides
                    // which values it accepts.
                    Bridge.ReflectionCache.Methods[466].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A read-only bool backed by slot 467; no setter is declared.
        /// </summary>
        public bool HaveResponse
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The unboxing cast means a null result from slot 467 surfaces as
                    // NullReferenceException, not through the translation.
                    return (bool) Bridge.ReflectionCache.Methods[467].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// Headers is the only property whose value is wrapped both ways. The getter wraps the
        /// target's collection in an IxdaRen WebHeaderCollection, and the setter unwraps the
        /// caller's collection.
        /// </summary>
        public IxdaRen.System.Net.WebHeaderCollection Headers
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The collection from slot 468 is kept as a plain object because it belongs to
                    // the target's side and is only stored here, never used directly.
                    object thisObj = Bridge.ReflectionCache.Methods[468].Invoke(this.NativeRequest, _stubArgs);

                    // A new wrapper is made on every read, through Activator, so that a non-public
                    // parameterless constructor can be used. Two reads of Headers therefore give
                    // two different wrapper objects, and reference equality between them is false
                    // even when the target returned one collection.
                    IxdaRen.System.Net.WebHeaderCollection _temp = (IxdaRen.System.Net.WebHeaderCollection)global::System.Activator.CreateInstance(typeof(IxdaRen.System.Net.WebHeaderCollection),
                        global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic,
                         null, null, null);
                    // The wrapper is linked to the target's collection only after construction;
                    // before this line it has no collection behind it.
                    _temp.NativeCollection = thisObj;
                    return _temp;
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                // value.NativeCollection is read before the try block. A null value therefore
                // throws NullReferenceException here, outside any translation, and only the inner
                // collection, not the wrapper, reaches slot 469.
                object[] _stubArgs = { value.NativeCollection };
                try {
                    // Because only the inner collection is passed, a caller who later changes that
                    // same wrapper is changing the collection the target now holds.
                    Bridge.ReflectionCache.Methods[469].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A DateTime pair on slots 470 and 471. The struct is boxed on the way in and unboxed on
        /// the way out.
        /// </summary>
        public global::System.DateTime IfModifiedSince
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // Unboxing copies the DateTime, Kind included, exactly as the target returned
                    // it. A null result throws NullReferenceException at this cast, untranslated.
                    return (global::System.DateTime) Bridge.ReflectionCache.Methods[470].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // The boxed DateTime reaches slot 471 unchanged; any conversion between time
                    // zones is left to the target.
                    Bridge.ReflectionCache.Methods[471].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A bool pair on slots 472 and 473, forwarded without any local state.
        /// </summary>
        public bool KeepAlive
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // Read back from the target on every call, so a value set through another
                    // reference to the same target object is visible here.
                    return (bool) Bridge.ReflectionCache.Methods[472].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    Bridge.ReflectionCache.Methods[473].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// An int pair on slots 474 and 475.
        /// </summary>
        public int MaximumAutomaticRedirections
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // Unboxing to int needs a boxed int exactly; a null or a boxed long would
                    // throw here, outside the translation.
                    return (int) Bridge.ReflectionCache.Methods[474].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // The target alone decides which counts it accepts. For example, if it refuses
                    // zero, that refusal reaches the caller as the unwrapped inner exception
                    // unless its type matches one of the two cached types.
                    Bridge.ReflectionCache.Methods[475].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// An int pair on slots 476 and 477, forwarded without a local copy.
        /// </summary>
        public int MaximumResponseHeadersLength
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The same unboxing rules as the other int getters apply to the value from
                    // slot 476.
                    return (int) Bridge.ReflectionCache.Methods[476].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // The boxed int goes to slot 477. Checks such as refusing negative values
                    // belong to the target.
                    Bridge.ReflectionCache.Methods[477].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A static int property backed by delegates, like DefaultMaximumErrorResponseLength. Slots
        /// 478 and 479 are unused by this class, at this point in the numbering.
        /// </summary>
        public static int DefaultMaximumResponseHeadersLength
        {
            get
            {
                try {
                    // The delegate returns the int already typed, so no argument array and no cast
                    // are involved.
                    return Bridge.ReflectionCache.GetDefaultMaximumResponseHeadersLength.Invoke();
                }
                catch (global::System.Exception exceptionType)
                {
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus)Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw;
                }
            }
            set
            {
                try {
                    // The setter delegate receives the value directly, and failures come back
                    // through the catch that follows without unwrapping.
                    Bridge.ReflectionCache.SetDefaultMaximumResponseHeadersLength.Invoke(value);
                }
                catch (global::System.Exception exceptionType)
                {
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw;
                }
            }
        }

        /// <summary>
        /// An int pair on slots 480 and 481.
        /// </summary>
        public int ReadWriteTimeout
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The value from slot 480 is unboxed to int, so the target must return a boxed
                    // int exactly.
                    return (int) Bridge.ReflectionCache.Methods[480].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // The value is passed to slot 481 unchanged; which numbers are valid is
                    // decided by the target.
                    Bridge.ReflectionCache.Methods[481].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A string pair on slots 482 and 483, forwarded without local state.
        /// </summary>
        public string MediaType
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // A null result passes the string cast and is returned as null.
                    return (string) Bridge.ReflectionCache.Methods[482].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // The caller's string is boxed by reference into the array and reaches slot
                    // 483 unchanged.
                    Bridge.ReflectionCache.Methods[483].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// Overrides the WebRequest member, so base-typed callers also go through slots 484 and
        /// 485.
        /// </summary>
        public override string Method
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The string comes from the target each time. This override never consults the
                    // base class's own value.
                    return (string) Bridge.ReflectionCache.Methods[484].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // Any refusal of the string is raised on the target. It is rethrown as the
                    // unwrapped inner exception unless it matches one of the cached types.
                    Bridge.ReflectionCache.Methods[485].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A bool pair on slots 486 and 487, forwarded without local state.
        /// </summary>
        public bool Pipelined
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The usual bool unboxing applies: a null from slot 486 throws
                    // NullReferenceException at this cast.
                    return (bool) Bridge.ReflectionCache.Methods[486].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    Bridge.ReflectionCache.Methods[487].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// Overrides the WebRequest member. The bool pair uses slots 488 and 489, so base-typed
        /// callers reach the target too.
        /// </summary>
        public override bool PreAuthenticate
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // As in the other overrides, the base implementation is bypassed entirely.
                    return (bool) Bridge.ReflectionCache.Methods[488].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // The boxed bool goes to slot 489, and nothing is recorded in the base part of
                    // this object.
                    Bridge.ReflectionCache.Methods[489].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A pair on slots 490 and 491 using the framework's own System.Version type in both
        /// directions.
        /// </summary>
        public global::System.Version ProtocolVersion
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // Version is a reference type, so the cast returns the target's own instance,
                    // not a copy, and a null passes the cast.
                    return (global::System.Version) Bridge.ReflectionCache.Methods[490].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // The caller's Version object is handed to slot 491 by reference. Any check
                    // that the version is one the target supports happens on the target.
                    Bridge.ReflectionCache.Methods[491].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// Overrides the WebRequest member. The proxy object crosses through slots 492 and 493 as
        /// the framework IWebProxy, with no wrapper.
        /// </summary>
        public override global::System.Net.IWebProxy Proxy
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The interface cast accepts null and any IWebProxy implementation, so
                    // whatever the target holds is returned as is.
                    return (global::System.Net.IWebProxy) Bridge.ReflectionCache.Methods[492].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // The caller's proxy object is handed over by reference; a null value is
                    // forwarded as null.
                    Bridge.ReflectionCache.Methods[493].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A string pair on slots 494 and 495.
        /// </summary>
        public string Referer
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // A null result is returned as null, as in the other string getters.
                    return (string) Bridge.ReflectionCache.Methods[494].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    Bridge.ReflectionCache.Methods[495].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A read-only override backed by slot 496. Because only a getter is declared, base-typed
        /// and derived-typed callers both reach the target.
        /// </summary>
        public override global::System.Uri RequestUri
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The framework Uri is returned by reference, just as Address does through
                    // slot 438; the two slots are separate, so the two properties can return
                    // different objects.
                    return (global::System.Uri) Bridge.ReflectionCache.Methods[496].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A bool pair on slots 497 and 498, forwarded without local state.
        /// </summary>
        public bool SendChunked
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The unboxing cast makes a null result fail here, outside the catch.
                    return (bool) Bridge.ReflectionCache.Methods[497].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    Bridge.ReflectionCache.Methods[498].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A read-only property backed by slot 499, returning the framework ServicePoint type with
        /// no wrapper.
        /// </summary>
        public global::System.Net.ServicePoint ServicePoint
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The cast returns the target's own ServicePoint instance, so settings changed
                    // on it act on the target's object directly.
                    return (global::System.Net.ServicePoint) Bridge.ReflectionCache.Methods[499].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// Overrides the WebRequest member; an int pair on slots 500 and 501.
        /// </summary>
        public override int Timeout
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The value from slot 500 is unboxed to int, so it must be a boxed int
                    // exactly.
                    return (int) Bridge.ReflectionCache.Methods[500].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // Range checks on the new value happen on the target. A refusal comes back as
                    // the unwrapped inner exception unless its exact type matches one of the
                    // cached types.
                    Bridge.ReflectionCache.Methods[501].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A string pair on slots 502 and 503.
        /// </summary>
        public string TransferEncoding
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The string from slot 502 is returned unchanged, null included.
                    return (string) Bridge.ReflectionCache.Methods[502].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    Bridge.ReflectionCache.Methods[503].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// Overrides the WebRequest member; a bool pair on slots 504 and 505.
        /// </summary>
        public override bool UseDefaultCredentials
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The base class's value is never read; the target is the only source.
                    return (bool) Bridge.ReflectionCache.Methods[504].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    Bridge.ReflectionCache.Methods[505].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A string pair on slots 506 and 507.
        /// </summary>
        public string UserAgent
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // The value from slot 506 is returned as is, with no trimming or defaulting
                    // here.
                    return (string) Bridge.ReflectionCache.Methods[506].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    // The caller's string reaches slot 507 unchanged, and null is forwarded as
                    // null.
                    Bridge.ReflectionCache.Methods[507].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// A bool pair on slots 508 and 509, forwarded without local state.
        /// </summary>
        public bool UnsafeAuthenticatedConnectionSharing
        {
            get
            {
                object[] _stubArgs = { };
                try {
                    // As in the other bool getters, a null from the target fails at the unboxing
                    // cast.
                    return (bool) Bridge.ReflectionCache.Methods[508].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
            set
            {
                object[] _stubArgs = { value };
                try {
                    Bridge.ReflectionCache.Methods[509].Invoke(this.NativeRequest, _stubArgs);
                }
                catch (global::System.Reflection.TargetInvocationException tie)
                {
                    global::System.Exception exceptionType = tie.InnerException;
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                    {
                        int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                        IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                        Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                        throw socketException;
                    }
                    if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                    {
                        WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                        WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                        WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                        Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                        throw webException;
                    }
                    throw exceptionType;
                }
            }
        }

        /// <summary>
        /// The four AddRange overloads differ only in argument count and slot: 510 takes one int,
        /// 511 two ints, 512 a specifier and one int, 513 a specifier and two ints.
        /// </summary>
        public void AddRange(int range)
        {
            // The single int is boxed as the only element, so the target at slot 510 must take
            // exactly one parameter that accepts an int.
            object[] _stubArgs = { range };
            try {
                Bridge.ReflectionCache.Methods[510].Invoke(this.NativeRequest, _stubArgs);
            }
            catch (global::System.Reflection.TargetInvocationException tie)
            {
                global::System.Exception exceptionType = tie.InnerException;
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                {
                    int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                    IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                    throw socketException;
                }
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                {
                    WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                    WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                    WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                    Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                    throw webException;
                }
                throw exceptionType;
            }
        }

        /// <summary>
        /// Two-int form on slot 511. The argument order in the array is the order the target
        /// receives.
        /// </summary>
        public void AddRange(int from, int to)
        {
            // The order must match the target's parameter order. For example, AddRange(100, 199)
            // sends {100, 199}, so the target's first parameter gets 100 and its second gets 199.
            object[] _stubArgs = { from, to };
            try {
                Bridge.ReflectionCache.Methods[511].Invoke(this.NativeRequest, _stubArgs);
            }
            catch (global::System.Reflection.TargetInvocationException tie)
            {
                global::System.Exception exceptionType = tie.InnerException;
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                {
                    int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                    IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                    throw socketException;
                }
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                {
                    WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                    WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                    WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                    Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                    throw webException;
                }
                throw exceptionType;
            }
        }

        /// <summary>
        /// Specifier plus one int, forwarded to slot 512.
        /// </summary>
        public void AddRange(string rangeSpecifier, int range)
        {
            // The string comes first, then the int. For example, AddRange("items", 5) sends
            // {"items", 5} to slot 512.
            object[] _stubArgs = { rangeSpecifier, range };
            try {
                Bridge.ReflectionCache.Methods[512].Invoke(this.NativeRequest, _stubArgs);
            }
            catch (global::System.Reflection.TargetInvocationException tie)
            {
                global::System.Exception exceptionType = tie.InnerException;
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                {
                    int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                    IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                    throw socketException;
                }
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                {
                    WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                    WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                    WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                    Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                    throw webException;
                }
                throw exceptionType;
            }
        }

        /// <summary>
        /// Specifier plus two ints, forwarded to slot 513.
        /// </summary>
        public void AddRange(string rangeSpecifier, int from, int to)
        {
            // For example, AddRange("bytes", 0, 499) sends {"bytes", 0, 499} to slot 513. Any
            // check that from is not greater than to is left to the target.
            object[] _stubArgs = { rangeSpecifier, from, to };
            try {
                Bridge.ReflectionCache.Methods[513].Invoke(this.NativeRequest, _stubArgs);
            }
            catch (global::System.Reflection.TargetInvocationException tie)
            {
                global::System.Exception exceptionType = tie.InnerException;
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                {
                    int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                    IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                    throw socketException;
                }
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                {
                    WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                    WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                    WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                    Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                    throw webException;
                }
                throw exceptionType;
            }
        }

        /// <summary>
        /// Starts an asynchronous request-stream operation on the target and returns the target's
        /// IAsyncResult untouched.
        /// </summary>
        public override global::System.IAsyncResult BeginGetRequestStream(global::System.AsyncCallback callback, object state)
        {
            // The callback and state go to the target unchanged, so the target decides when the
            // callback runs and which IAsyncResult it receives.
            object[] _stubArgs = { callback, state };
            // result is declared outside the try so it can be returned after it. The compiler
            // accepts the return below only because every path through the catch ends in a throw.
            global::System.IAsyncResult result;
            try {
                // The IAsyncResult cast accepts any implementation the target returns; this is the
                // same object that EndGetRequestStream later passes back to slot 515.
                result = (global::System.IAsyncResult) Bridge.ReflectionCache.Methods[514].Invoke(this.NativeRequest, _stubArgs);
            }
            catch (global::System.Reflection.TargetInvocationException tie)
            {
                global::System.Exception exceptionType = tie.InnerException;
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                {
                    int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                    IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                    throw socketException;
                }
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                {
                    WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                    WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                    WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                    Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                    throw webException;
                }
                throw exceptionType;
            }
            // Reached only when Invoke returned normally, so result is always assigned at this
            // point.
            return result;
        }

        /// <summary>
        /// Completes the operation begun through slot 514 by handing the same IAsyncResult to slot
        /// 515.
        /// </summary>
        public override global::System.IO.Stream EndGetRequestStream(global::System.IAsyncResult asyncResult)
        {
            object[] _stubArgs = { asyncResult };
            global::System.IO.Stream result;
            try {
                // The stream comes back as the framework Stream type without a wrapper. Reads and
                // writes on it go straight to the target's stream and do not pass through the
                // translation in this class.
                result = (global::System.IO.Stream) Bridge.ReflectionCache.Methods[515].Invoke(this.NativeRequest, _stubArgs);
            }
            catch (global::System.Reflection.TargetInvocationException tie)
            {
                global::System.Exception exceptionType = tie.InnerException;
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                {
                    int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                    IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                    throw socketException;
                }
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                {
                    WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                    WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                    WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                    Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                    throw webException;
                }
                throw exceptionType;
            }
            return result;
        }

        /// <summary>
        /// The synchronous counterpart of the Begin and End pair above, on slot 516. It also
        /// returns the target's stream unwrapped.
        /// </summary>
        public override global::System.IO.Stream GetRequestStream()
        {
            object[] _stubArgs = { };
            try {
                // Any exception raised later while writing to the returned stream comes from that
                // stream directly, not through this method's catch.
                return (global::System.IO.Stream) Bridge.ReflectionCache.Methods[516].Invoke(this.NativeRequest, _stubArgs);
            }
            catch (global::System.Reflection.TargetInvocationException tie)
            {
                global::System.Exception exceptionType = tie.InnerException;
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                {
                    int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                    IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                    throw socketException;
                }
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                {
                    WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                    WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                    WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                    Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                    throw webException;
                }
                throw exceptionType;
            }
        }

        /// <summary>
        /// Starts an asynchronous response on the target through slot 517 and returns its
        /// IAsyncResult unchanged, following the same shape as BeginGetRequestStream.
        /// </summary>
        public override global::System.IAsyncResult BeginGetResponse(global::System.AsyncCallback callback, object state)
        {
            object[] _stubArgs = { callback, state };
            global::System.IAsyncResult result;
            try {
                // The object returned here is what EndGetResponse forwards to slot 518, so callers
                // pass it back unchanged.
                result = (global::System.IAsyncResult) Bridge.ReflectionCache.Methods[517].Invoke(this.NativeRequest, _stubArgs);
            }
            catch (global::System.Reflection.TargetInvocationException tie)
            {
                global::System.Exception exceptionType = tie.InnerException;
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                {
                    int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                    IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                    throw socketException;
                }
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                {
                    WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                    WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                    WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                    Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                    throw webException;
                }
                throw exceptionType;
            }
            return result;
        }

        /// <summary>
        /// Completes the response begun through slot 517 and wraps the raw result in a WebResponse
        /// or HttpWebResponse.
        /// </summary>
        public override WebResponse EndGetResponse(global::System.IAsyncResult asyncResult)
        {
            object[] _stubArgs = { asyncResult };
            try {
                // The raw response comes back as a plain object; its exact runtime type decides
                // which wrapper is built.
                object res = Bridge.ReflectionCache.Methods[518].Invoke(this.NativeRequest, _stubArgs);
                // An exact type match with Types[20] picks HttpWebResponse. Anything else,
                // including a subclass of that type, gets a plain WebResponse wrapper. A null
                // result makes GetType throw NullReferenceException, which the catch below does
                // not handle.
                if (res.GetType() == Bridge.ReflectionCache.Types[20])
                {
                    // Activator.CreateInstance with the NonPublic flag can reach a non-public
                    // parameterless constructor. The three nulls select the default binder, no
                    // arguments and the current culture. The wrapper is linked to res by
                    // assignment on the next line, not through a constructor.
                    HttpWebResponse _temp = (HttpWebResponse)global::System.Activator.CreateInstance(typeof(HttpWebResponse),
                        global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic,
                         null, null, null);
                    _temp.wrappedResponse = res;
                    return _temp;
                }
                else
                {
                    // The same construction for the base wrapper type. Callers receive a
                    // WebResponse either way and can test for HttpWebResponse to tell the two
                    // cases apart.
                    WebResponse _temp = (WebResponse)global::System.Activator.CreateInstance(typeof(WebResponse),
                        global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic,
                         null, null, null);
                    _temp.wrappedResponse = res;
                    return _temp;
                }
            }
            catch (global::System.Reflection.TargetInvocationException tie)
            {
                global::System.Exception exceptionType = tie.InnerException;
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                {
                    int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                    IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                    throw socketException;
                }
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                {
                    WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                    WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                    WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                    Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                    throw webException;
                }
                throw exceptionType;
            }
        }

        /// <summary>
        /// The synchronous counterpart of EndGetResponse on slot 519, with the same choice of
        /// wrapper by exact type.
        /// </summary>
        public override WebResponse GetResponse()
        {
            object[] _stubArgs = { };
            try {
                // As in EndGetResponse, a null result fails at GetType with an untranslated
                // NullReferenceException. A result of exactly the Types[20] type gets the
                // HttpWebResponse wrapper.
                object res = Bridge.ReflectionCache.Methods[519].Invoke(this.NativeRequest, _stubArgs);
                if (res.GetType() == Bridge.ReflectionCache.Types[20])
                {
                    HttpWebResponse _temp = (HttpWebResponse)global::System.Activator.CreateInstance(typeof(HttpWebResponse),
                        global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic,
                         null, null, null);
                    _temp.wrappedResponse = res;
                    return _temp;
                }
                else
                {
                    WebResponse _temp = (WebResponse)global::System.Activator.CreateInstance(typeof(WebResponse),
                        global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic,
                         null, null, null);
                    _temp.wrappedResponse = res;
                    return _temp;
                }
            }
            catch (global::System.Reflection.TargetInvocationException tie)
            {
                global::System.Exception exceptionType = tie.InnerException;
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                {
                    int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                    IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                    throw socketException;
                }
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                {
                    WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                    WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                    WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                    Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                    throw webException;
                }
                throw exceptionType;
            }
        }

        /// <summary>
        /// Forwards to slot 520 on the target. The wrapper holds no state of its own, so there is
        /// nothing to reset locally.
        /// </summary>
        public override void Abort()
        {
            object[] _stubArgs = { };
            try {
                // A failure raised by the target during the call is translated like any other.
                // After it returns, the wrapper keeps the same NativeRequest.
                Bridge.ReflectionCache.Methods[520].Invoke(this.NativeRequest, _stubArgs);
            }
            catch (global::System.Reflection.TargetInvocationException tie)
            {
                global::System.Exception exceptionType = tie.InnerException;
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                {
                    int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                    IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                    throw socketException;
                }
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                {
                    WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                    WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                    WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                    Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                    throw webException;
                }
                throw exceptionType;
            }
        }

        /// <summary>
        /// Forwards serialization to the target at slot 521 and is the ISerializable part of this
        /// class.
        /// </summary>
        protected override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo serializationInfo, global::System.Runtime.Serialization.StreamingContext streamingContext)
        {
            // The caller's SerializationInfo is passed by reference, so whatever the target adds
            // lands in it. Nothing from this wrapper itself is written. The StreamingContext
            // struct is boxed into the array as a copy.
            object[] _stubArgs = { serializationInfo, streamingContext };
            try {
                Bridge.ReflectionCache.Methods[521].Invoke(this.NativeRequest, _stubArgs);
            }
            catch (global::System.Reflection.TargetInvocationException tie)
            {
                global::System.Exception exceptionType = tie.InnerException;
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[8])
                {
                    int errorCode = (int)Bridge.ReflectionCache.Methods[216].Invoke(exceptionType, null);
                    IxdaRen.System.Net.Sockets.SocketException socketException = new IxdaRen.System.Net.Sockets.SocketException(errorCode);
                    Bridge.ExceptionExtensions.SetInnerException(socketException, exceptionType);
                    throw socketException;
                }
                if (exceptionType.GetType() == Bridge.ReflectionCache.Types[26])
                {
                    WebResponse webResponse = new WebResponse() { wrappedResponse = Bridge.ReflectionCache.Methods[595].Invoke(exceptionType, null) };
                    WebExceptionStatus status = (WebExceptionStatus) Bridge.ReflectionCache.Methods[596].Invoke(exceptionType, null);
                    WebException webException = new WebException(exceptionType.Message, null, status, webResponse);
                    Bridge.ExceptionExtensions.SetInnerException(webException, exceptionType);
                    throw webException;
                }
                throw exceptionType;
            }
        }

		/// <summary>
		/// Instances can only be created inside this assembly, and NativeRequest stays unset until
		/// SetWrappedObject runs. Until then, every reflective call has a null target.
		/// MethodInfo.Invoke reports that with TargetException, which is not a
		/// TargetInvocationException, so it reaches the caller without going through the
		/// translation below.
		/// </summary>
		internal HttpWebRequest()
		{

		}

		/// <summary>
		/// Stores the object that every instance member uses as its reflection target. There is no
		/// type check, so an object of the wrong type only fails later, when Invoke throws
		/// TargetException. Calling it again replaces the target for all later calls. It is
		/// reachable only through a Bridge.IWrapper reference, because the implementation is
		/// explicit.
		/// </summary>
		void Bridge.IWrapper.SetWrappedObject(object obj)
		{
			NativeRequest = obj;
		}

		/// <summary>
		/// Returns the stored reference itself, or null if SetWrappedObject has not run. Like the
		/// setter, it can only be called through a Bridge.IWrapper reference.
		/// </summary>
		object Bridge.IWrapper.GetWrappedObject()
		{            
			return NativeRequest;
		}

	}
}
