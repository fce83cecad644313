/*
 * Wraps a gateway-address object held in Inner and exposes its address as an IPAddress wrapper.
 * The getter forwards to the wrapped object by reflection through ReflectionCache.Methods[687],
 * turns failures thrown inside that call into this library's SocketException or WebException, and
 * wraps whatever value comes back. Inner is set through IWrapper.SetWrappedObject or directly by
 * code in the same assembly, such as the collection indexer.
 */
using System;
using System.Net;
using Bridge;

namespace IxdaRen.System.Net.NetworkInformation {
    public class GatewayIPAddressInformation : IWrapper {
        internal object Inner;
        void IWrapper.SetWrappedObject(object obj) {
            this.Inner = obj;
        }
        object IWrapper.GetWrappedObject() {
            return this.Inner;
        }
        public virtual IPAddress Address {
            get {
                object[] arguments = null;

                object _returnValue;

                try {
                    _returnValue = ReflectionCache.Methods[687].Invoke( this.Inner, arguments );
                } catch (global::System.Reflection.TargetInvocationException _ex) {
                    Exception _innerException = _ex.InnerException;
                    // Only an exact type match counts, since GetType() is compared with ==; a
                    // subclass of the cached type falls through to the final branch and is
                    // rethrown unchanged.
                    if (_innerException.GetType() == ReflectionCache.Types [8]) {
                        int _socketError = (int) ReflectionCache.Methods[216].Invoke(_innerException, null);
                        global::IxdaRen.System.Net.Sockets.SocketException _socketException = new global::IxdaRen.System.Net.Sockets.SocketException (_socketError);
                        ExceptionExtensions.SetInnerException (_socketException, _innerException);
                        throw _socketException;
                    } else if (_innerException.GetType () == ReflectionCache.Types [26]) {
                        WebResponse _response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(_innerException, null) };
                        WebExceptionStatus _status = (WebExceptionStatus) ReflectionCache.Methods[596].Invoke(_innerException, null);
                        WebException _webException = new WebException (_innerException.Message, null, _status, _response);
                        ExceptionExtensions.SetInnerException (_webException, _innerException);
                        throw _webException;
                    } else {
                        throw _innerException;
                    }
                }

                // A null result is still wrapped, so the caller gets a non-null IPAddress whose
                // NativeObject is null. The binding flags let CreateInstance reach a parameterless
                // constructor that isn't public.
                IPAddress returnValue = (IPAddress) Activator.CreateInstance( typeof( IPAddress ), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, null, null );
                returnValue.NativeObject = _returnValue;
                return returnValue;
            }
        }
        internal GatewayIPAddressInformation() {}
    }
}
