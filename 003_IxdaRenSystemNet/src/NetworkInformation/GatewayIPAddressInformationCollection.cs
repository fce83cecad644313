/*
 * Presents a wrapped collection of gateway-address objects as an ICollection of
 * GatewayIPAddressInformation. Each collection member forwards to the object in Inner: Count,
 * IsReadOnly, the indexer, Add, Clear, Contains, CopyTo and Remove go through
 * ReflectionCache.Methods entries, while the two enumerators cast Inner to IEnumerable. Items
 * cross the boundary by their Inner field, unwrapped on the way in and wrapped in new
 * GatewayIPAddressInformation objects on the way out. Inner has to be set, through
 * IWrapper.SetWrappedObject or by code in the assembly, before any collection member is used.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Bridge;

namespace IxdaRen.System.Net.NetworkInformation {
    public class GatewayIPAddressInformationCollection : ICollection<GatewayIPAddressInformation>, IEnumerable<GatewayIPAddressInformation>, IEnumerable, IWrapper {
        /// <summary>
        /// The wrapped collection; nothing here copies it, so wrappers set to the same object see
        /// the same contents.
        /// </summary>
        internal object Inner;
        void IWrapper.SetWrappedObject(object obj) {
            this.Inner = obj;
        }
        object IWrapper.GetWrappedObject() {
            return this.Inner;
        }
        public virtual int Count {
            get {
                object[] arguments = null;
                try {
                    // The value is not cached, so each read goes back to the wrapped collection,
                    // and the unboxing cast expects the call to return an int.
                    return (int)ReflectionCache.Methods[684].Invoke( this.Inner, arguments );
                } catch (global::System.Reflection.TargetInvocationException _ex) {
                    Exception _innerException = _ex.InnerException;
                    // GetType() is compared with ==, so a subclass of either cached type is not
                    // converted and leaves through the final rethrow.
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
            }
        }
        /// <summary>
        /// Read from the wrapped collection on every access; Add, Clear and Remove don't check it
        /// themselves, leaving any refusal to the wrapped calls.
        /// </summary>
        public virtual bool IsReadOnly {
            get {
                object[] arguments = null;
                try {
                    return (bool)ReflectionCache.Methods[685].Invoke( this.Inner, arguments );
                } catch (global::System.Reflection.TargetInvocationException _ex) {
                    Exception _innerException = _ex.InnerException;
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
            }
        }
        public virtual GatewayIPAddressInformation this[int index] {
            get {
                // The index is passed through unchanged; any range check is left to the wrapped
                // call, and its failure goes through the mapping below.
                object[] arguments = new object[] { index
                };

                object _returnValue;

                try {
                    _returnValue = ReflectionCache.Methods[686].Invoke( this.Inner, arguments );
                } catch (global::System.Reflection.TargetInvocationException _ex) {
                    Exception _innerException = _ex.InnerException;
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

                // Each read makes a new wrapper, so two reads of the same index give different
                // objects around the same Inner; a null item still yields a non-null wrapper whose
                // Inner is null.
                GatewayIPAddressInformation returnValue = (GatewayIPAddressInformation) Activator.CreateInstance( typeof( GatewayIPAddressInformation ), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, null, null );
                returnValue.Inner = _returnValue;
                return returnValue;
            }
        }
        public virtual void Add( GatewayIPAddressInformation address ) {
            // Only address.Inner is forwarded, so a null address fails with NullReferenceException
            // here before the wrapped call is made, and the wrapper object itself is never stored.
            object[] arguments = new object[] { address.Inner
            };

            try {
                ReflectionCache.Methods[678].Invoke( this.Inner, arguments );
            } catch (global::System.Reflection.TargetInvocationException _ex) {
                Exception _innerException = _ex.InnerException;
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
        }
        /// <summary>
        /// Forwards with no arguments; wrappers handed out earlier keep their Inner objects after
        /// the clear.
        /// </summary>
        public virtual void Clear() {
            object[] arguments = null;
            try {
                ReflectionCache.Methods[679].Invoke( this.Inner, arguments );
            } catch (global::System.Reflection.TargetInvocationException _ex) {
                Exception _innerException = _ex.InnerException;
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
        }
        public virtual bool Contains( GatewayIPAddressInformation address ) {
            // Membership is decided by the wrapped collection on the Inner object, so a different
            // wrapper around the same object counts as contained; a null argument fails here as in
            // Add.
            object[] arguments = new object[] { address.Inner
            };

            bool _returnValue;

            try {
                _returnValue = (bool) ReflectionCache.Methods[680].Invoke( this.Inner, arguments );
            } catch (global::System.Reflection.TargetInvocationException _ex) {
                Exception _innerException = _ex.InnerException;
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

            return (bool)_returnValue;
        }
        public virtual void CopyTo( GatewayIPAddressInformation[] array, int offset ) {
            // The staging array has the element type at Types[35] and the full length of the
            // caller's array rather than Count, so offset addresses the same positions in both
            // arrays; a null array fails at array.Length.
            global::System.Array convertedArray = global::System.Array.CreateInstance( ReflectionCache.Types[35], array.Length );
            for (int mirrorIterator = 0; mirrorIterator < convertedArray.Length; mirrorIterator++) {
                // Existing entries are unwrapped into the staging array so that slots the wrapped
                // call does not write keep their current values; null entries stay null.
                convertedArray.SetValue(array[mirrorIterator] != null ? array[mirrorIterator].Inner : null, mirrorIterator);
            }
            object[] arguments = new object[] { convertedArray, offset
            };

            try {
                ReflectionCache.Methods[681].Invoke( this.Inner, arguments );
            } catch (global::System.Reflection.TargetInvocationException _ex) {
                Exception _innerException = _ex.InnerException;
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

            // Copies results back slot by slot. A null slot is skipped, leaving any existing
            // entry, and so is a slot whose wrapper already holds the same object by reference.
            // Example: caller array of length 3, offset 1, and the wrapped call writes items a and
            // b to slots 1 and 2; slot 0 still holds its own old Inner and is skipped, while slots
            // 1 and 2 get new wrappers around a and b unless they already wrapped them.
            for (int mirrorIterator = 0; mirrorIterator < convertedArray.Length; mirrorIterator++) {
                object copiedValue = convertedArray.GetValue(mirrorIterator);
                if (copiedValue == null || (array[mirrorIterator] != null && array[mirrorIterator].Inner == copiedValue)) {
                    continue;
                }
                // Uses the internal constructor directly, where the indexer uses
                // Activator.CreateInstance; both leave a wrapper whose only state is Inner.
                GatewayIPAddressInformation copiedItem = new GatewayIPAddressInformation();
                copiedItem.Inner = copiedValue;
                array[mirrorIterator] = copiedItem;
            }
        }
        /// <summary>
        /// The cast requires Inner to implement IEnumerable, and the element type is handed to
        /// WrappedEnumerator. Exceptions thrown while enumerating do not pass through the exception
        /// mapping used by the other members.
        /// </summary>
        public virtual IEnumerator GetEnumerator() {
            global::System.Collections.IEnumerator iterator = ((global::System.Collections.IEnumerable) this.Inner).GetEnumerator();
            return new WrappedEnumerator(iterator, typeof(GatewayIPAddressInformation));
        }
        public virtual bool Remove( GatewayIPAddressInformation address ) {
            // As with Contains, the match is made on the Inner object, and the result is whatever
            // bool the wrapped call returns.
            object[] arguments = new object[] { address.Inner
            };

            bool _returnValue;

            try {
                _returnValue = (bool) ReflectionCache.Methods[683].Invoke( this.Inner, arguments );
            } catch (global::System.Reflection.TargetInvocationException _ex) {
                Exception _innerException = _ex.InnerException;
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

            return (bool)_returnValue;
        }
        /// <summary>
        /// Internal, so code outside the assembly can't call it directly; an instance is unusable
        /// until Inner is set.
        /// </summary>
        internal GatewayIPAddressInformationCollection() {}
        /// <summary>
        /// Explicit generic enumerator required by IEnumerable&lt;GatewayIPAddressInformation&gt;;
        /// it takes the same enumerator from Inner as the public GetEnumerator but hands it to
        /// TypedEnumerator. A foreach over a variable of this class type binds to the public
        /// GetEnumerator instead, while code using the collection as
        /// IEnumerable&lt;GatewayIPAddressInformation&gt;, such as LINQ, reaches this one.
        /// </summary>
        IEnumerator<GatewayIPAddressInformation> IEnumerable<GatewayIPAddressInformation>.GetEnumerator() {
            global::System.Collections.IEnumerator iterator = ((global::System.Collections.IEnumerable) this.Inner).GetEnumerator();
            return new TypedEnumerator <GatewayIPAddressInformation>(iterator);
        }
    }
}
