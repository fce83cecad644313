/*
 * Wraps a platform stream object, held only as an object, behind the standard Stream API. The
 * object is built by reflection from a type in ReflectionCache.Types, using the socket's
 * NativeSocket and the optional access and ownership arguments. Each property and method then
 * forwards to a MethodInfo picked from ReflectionCache.Methods by a fixed index and invoked on
 * that object. Exceptions from the platform arrive wrapped in TargetInvocationException;
 * TranslateException unwraps them and turns the socket and web kinds into this library's
 * SocketException and WebException. Through IWrapper, other code can read the inner object or set
 * it, which the internal constructor relies on.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Bridge;

namespace IxdaRen.System.Net.Sockets
{
    public class NetworkStream : Stream, IDisposable, IWrapper
    {
        /// <summary>
        /// Target of every forwarded call. It stays null after the internal constructor until
        /// IWrapper.SetWrappedObject assigns it.
        /// </summary>
        internal object InnerStream;

        public NetworkStream(Socket socket)
        {
            // Activator picks the platform constructor overload from the runtime types of these
            // arguments, so their order and types must match one of its overloads.
            InnerStream = CreateInnerStream(new object[] { socket.NativeSocket });
        }

        public NetworkStream(Socket socket, bool owns_socket)
        {
            InnerStream = CreateInnerStream(new object[] { socket.NativeSocket, owns_socket });
        }

        public NetworkStream(Socket socket, FileAccess access)
        {
            InnerStream = CreateInnerStream(new object[] { socket.NativeSocket, access });
        }

        public NetworkStream(Socket socket, FileAccess access, bool owns_socket)
        {
            InnerStream = CreateInnerStream(new object[] { socket.NativeSocket, access, owns_socket });
        }

        /// <summary>
        /// Leaves InnerStream null, so SetWrappedObject must run before any member is used;
        /// otherwise the reflected instance calls have no target.
        /// </summary>
        internal NetworkStream()
        {
        }

        public override bool CanRead
        {
            // The boxed result is unboxed straight to bool, so the platform member must return
            // exactly that type or an InvalidCastException follows.
            get { return (bool)InvokeInner(20, null); }
        }

        public override bool CanSeek
        {
            get { return (bool)InvokeInner(21, null); }
        }

        public override bool CanTimeout
        {
            get { return (bool)InvokeInner(22, null); }
        }

        public override bool CanWrite
        {
            get { return (bool)InvokeInner(23, null); }
        }

        public virtual bool DataAvailable
        {
            get { return (bool)InvokeInner(24, null); }
        }

        public override long Length
        {
            get { return (long)InvokeInner(25, null); }
        }

        public override long Position
        {
            get { return (long)InvokeInner(26, null); }
            // Setters pass the value as the single element of the argument array and discard the
            // return value.
            set { InvokeInner(27, new object[] { value }); }
        }

        protected bool Readable
        {
            get { return (bool)InvokeInner(28, null); }
            set { InvokeInner(29, new object[] { value }); }
        }

        public override int ReadTimeout
        {
            get { return (int)InvokeInner(30, null); }
            set { InvokeInner(31, new object[] { value }); }
        }

        protected Socket Socket
        {
            get
            {
                object nativeSocket = InvokeInner(32, null);
                // Builds a new Socket through its parameterless constructor, public or not, on
                // every read of this property, so two reads never return the same Socket instance.
                Socket socket = (Socket)Activator.CreateInstance(
                    typeof(Socket),
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    (Binder)null,
                    (object[])null,
                    (CultureInfo)null);
                socket.NativeSocket = nativeSocket;
                return socket;
            }
        }

        protected bool Writeable
        {
            get { return (bool)InvokeInner(33, null); }
            set { InvokeInner(34, new object[] { value }); }
        }

        public override int WriteTimeout
        {
            get { return (int)InvokeInner(35, null); }
            set { InvokeInner(36, new object[] { value }); }
        }

        public override IAsyncResult BeginRead(byte[] buffer, int offset, int size, AsyncCallback callback, object state)
        {
            // The IAsyncResult is the platform's own object and must be handed back unchanged to
            // EndRead or EndWrite.
            return (IAsyncResult)InvokeInner(37, new object[] { buffer, offset, size, callback, state });
        }

        public override IAsyncResult BeginWrite(byte[] buffer, int offset, int size, AsyncCallback callback, object state)
        {
            return (IAsyncResult)InvokeInner(38, new object[] { buffer, offset, size, callback, state });
        }

        public void Close(int timeout)
        {
            InvokeInner(39, new object[] { timeout });
        }

        public override int EndRead(IAsyncResult ar)
        {
            return (int)InvokeInner(40, new object[] { ar });
        }

        public override void EndWrite(IAsyncResult ar)
        {
            InvokeInner(41, new object[] { ar });
        }

        public override void Flush()
        {
            InvokeInner(42, null);
        }

        public override int Read([In] [Out] byte[] buffer, int offset, int size)
        {
            // The same array is passed through, so the platform fills the caller's buffer in place
            // and returns the byte count.
            return (int)InvokeInner(43, new object[] { buffer, offset, size });
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return (long)InvokeInner(44, new object[] { offset, origin });
        }

        public override void SetLength(long value)
        {
            InvokeInner(45, new object[] { value });
        }

        public override void Write(byte[] buffer, int offset, int size)
        {
            InvokeInner(46, new object[] { buffer, offset, size });
        }

        /// <summary>
        /// Goes to Dispose(bool) below, which closes the platform stream (and the socket it owns).
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void Dispose(bool disposing)
        {
            // A null InnerStream, as left by the internal constructor, is skipped. Otherwise the
            // platform object must implement IDisposable or the cast throws.
            if (disposing && InnerStream != null)
                ((IDisposable)InnerStream).Dispose();
            base.Dispose(disposing);
        }

        void IWrapper.SetWrappedObject(object obj)
        {
            // Replaces the inner object without disposing the previous one.
            InnerStream = obj;
        }

        object IWrapper.GetWrappedObject()
        {
            return InnerStream;
        }

        private static object CreateInnerStream(object[] arguments)
        {
            try
            {
                return Activator.CreateInstance(
                    ReflectionCache.Types[4],
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    (Binder)null,
                    arguments,
                    (CultureInfo)null);
            }
            catch (TargetInvocationException e)
            {
                // Constructor failures surface as the translated exception rather than as the
                // reflection wrapper.
                throw TranslateException(e);
            }
        }

        private object InvokeInner(int methodIndex, object[] arguments)
        {
            try
            {
                // Every forwarded member funnels through here, so each one gets the same exception
                // translation.
                return ReflectionCache.Methods[methodIndex].Invoke(InnerStream, arguments);
            }
            catch (TargetInvocationException e)
            {
                throw TranslateException(e);
            }
        }

        internal static Exception TranslateException(TargetInvocationException wrapper)
        {
            Exception inner = wrapper.InnerException;
            // The type check uses reference equality on the exact type, so subclasses of the
            // cached type do not match and fall through to the plain rethrow.
            if ((object)inner.GetType() == (object)ReflectionCache.Types[8])
            {
                // The error code is read from the platform exception by reflection and copied into
                // a new SocketException. The platform exception stays reachable as its
                // InnerException.
                int errorCode = (int)ReflectionCache.Methods[216].Invoke(inner, null);
                SocketException socketException = new SocketException(errorCode);
                ExceptionExtensions.SetInnerException(socketException, inner);
                return socketException;
            }
            if ((object)inner.GetType() == (object)ReflectionCache.Types[26])
            {
                // The response and status are read from the platform exception by reflection. The
                // response is wrapped in this library's WebResponse before it is passed on.
                WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(inner, null) };
                // The boxed status is cast to WebExceptionStatus, which assumes its numeric values
                // line up with the platform enum.
                WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(inner, null);
                WebException webException = new WebException(inner.Message, (Exception)null, status, response);
                ExceptionExtensions.SetInnerException(webException, inner);
                return webException;
            }
            // Any other exception is returned unchanged for the caller to throw.
            return inner;
        }
    }
}
