/*
 * Presents a platform collection of unicast address entries as an
 * ICollection<UnicastIPAddressInformation> by forwarding each operation to NativeCollection
 * through members cached in ReflectionCache.ff. Arguments are unwrapped to their wrappedObject
 * before each call, and results are rewrapped into new UnicastIPAddressInformation instances
 * afterwards. Because of this, two reads of the same index give two distinct wrappers around the
 * same platform element. Every member that invokes a cached member translates platform exceptions
 * the same way the single-entry class does. Enumeration instead goes through NativeCollection's
 * non-generic IEnumerable and leaves element conversion to WrappedEnumerator or TypedEnumerator.
 */
using Bridge;
using IxdaRen.System.Net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace IxdaRen.System.Net.NetworkInformation
{
    /// <summary>
    /// Wrapper over a platform collection of unicast address entries. Elements cross the boundary
    /// as their platform objects, taken from the wrapper's wrappedObject on the way in and rewrapped on the way
    /// out.
    /// </summary>
    public class UnicastIPAddressInformationCollection : ICollection<UnicastIPAddressInformation>, IEnumerable<UnicastIPAddressInformation>, IEnumerable, IWrapper
    {
        /// <summary>
        /// Holds the platform collection; it is null until IWrapper.SetWrappedObject assigns it, and every
        /// member except the constructor needs it set.
        /// </summary>
        internal object NativeCollection;
        /// <summary>
        /// Cached member 660 yields the count, which is unboxed to int.
        /// </summary>
        public virtual int Count
        {
            get
            {
                object[] parameters = null;
                try
                {
                    return (int) ReflectionCache.ff[660].Invoke(this.NativeCollection, parameters);
                }
                catch (TargetInvocationException exception)
                {
                    Exception innerException = exception.InnerException;
                    // Exceptions are matched by exact type, and this same block recurs in every
                    // reflective member of this class.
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
        /// Reports whatever the platform collection returns. No member here checks the flag itself,
        /// so Add, Clear and Remove leave any rejection of writes to their platform call.
        /// </summary>
        public virtual bool IsReadOnly
        {
            get
            {
                object[] parameters = null;
                try
                {
                    return (bool) ReflectionCache.ff[0x295].Invoke(this.NativeCollection, parameters);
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
        /// The index is boxed into the argument array unchanged. Range checking is left to the
        /// platform call, and whatever that call throws is translated or rethrown below.
        /// </summary>
        public virtual UnicastIPAddressInformation this[int index]
        {
            get
            {
                object[] parameters = new object[] { index };
                object obj3 = null;
                try
                {
                    obj3 = ReflectionCache.ff[0x296].Invoke(this.NativeCollection, parameters);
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
                // Each read builds a fresh wrapper through the internal constructor, which is why
                // the NonPublic binding flag is needed. A null platform element still yields a
                // wrapper whose wrappedObject is null.
                UnicastIPAddressInformation information = (UnicastIPAddressInformation) Activator.CreateInstance(typeof(UnicastIPAddressInformation), BindingFlags.NonPublic | (BindingFlags.Public | BindingFlags.Instance), null, null, null);
                information.wrappedObject = obj3;
                return information;
            }
        }

        public virtual void Add(UnicastIPAddressInformation address)
        {
            // address.wrappedObject is read before the call, so a null address throws NullReferenceException
            // here rather than inside the platform collection.
            object[] parameters = new object[] { address.wrappedObject };
            try
            {
                ReflectionCache.ff[654].Invoke(this.NativeCollection, parameters);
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
        /// Forwards to cached member 0x28f with no arguments. Wrappers already handed out keep
        /// pointing at their platform elements after the collection is cleared.
        /// </summary>
        public virtual void Clear()
        {
            object[] parameters = null;
            try
            {
                ReflectionCache.ff[0x28f].Invoke(this.NativeCollection, parameters);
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
        /// Matching is done on the platform element, not the wrapper, so a different
        /// UnicastIPAddressInformation around the same platform object is found. As in Add, a null
        /// address throws NullReferenceException before the call.
        /// </summary>
        public virtual bool Contains(UnicastIPAddressInformation address)
        {
            object[] parameters = new object[] { address.wrappedObject };
            try
            {
                return (bool) ReflectionCache.ff[0x290].Invoke(this.NativeCollection, parameters);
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
        /// Builds a staging array typed by cached slot 0x27 and seeds it with the platform objects
        /// already in the caller's array. The platform CopyTo then fills it from offset, and
        /// entries from offset onward are rewrapped back into the caller's array. For example, with
        /// a 5-slot array, offset 2 and three platform elements, slots 2 to 4 receive new wrappers
        /// while slots 0 and 1 keep their original objects.
        /// </summary>
        public virtual void CopyTo(UnicastIPAddressInformation[] array, int offset)
        {
            // The staging array is sized to array.Length rather than Count, so offset names the
            // same position in both arrays. A null array throws NullReferenceException here.
            Array destinationArray = Array.CreateInstance(ReflectionCache.a[0x27], array.Length);
            for (int i = 0; i < destinationArray.Length; i++)
            {
                // Null slots stay null. A non-null slot at or past offset that the platform call
                // does not overwrite is still rewrapped below, giving a new wrapper around the
                // same element.
                destinationArray.SetValue((array[i] == null) ? null : array[i].wrappedObject, i);
            }
            // offset is passed through unchecked, so any offset or capacity error is raised by the
            // platform call and goes through the translation below.
            object[] parameters = new object[] { destinationArray, offset };
            try
            {
                ReflectionCache.ff[0x291].Invoke(this.NativeCollection, parameters);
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
            // The loop starts at offset because lower slots were only seeded, not copied into.
            // Null entries are skipped, so their slots in the caller's array keep their previous
            // contents.
            for (int i = offset; i < destinationArray.Length; i++)
            {
                object item = destinationArray.GetValue(i);
                if (item != null)
                {
                    UnicastIPAddressInformation information = (UnicastIPAddressInformation) Activator.CreateInstance(typeof(UnicastIPAddressInformation), BindingFlags.NonPublic | (BindingFlags.Public | BindingFlags.Instance), null, null, null);
                    information.wrappedObject = item;
                    array[i] = information;
                }
            }
        }

        /// <summary>
        /// No cached member and no try/catch are involved here. A null NativeCollection throws
        /// NullReferenceException, and one that is not IEnumerable throws InvalidCastException.
        /// WrappedEnumerator receives the element type UnicastIPAddressInformation together with
        /// the platform enumerator.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            return new WrappedEnumerator(((IEnumerable) this.NativeCollection).GetEnumerator(), typeof(UnicastIPAddressInformation));
        }

        /// <summary>
        /// Returns the platform's boolean, so it is false when no element equals the unwrapped
        /// platform object, and matching follows the same rule as Contains.
        /// </summary>
        public virtual bool Remove(UnicastIPAddressInformation address)
        {
            object[] parameters = new object[] { address.wrappedObject };
            try
            {
                return (bool) ReflectionCache.ff[0x293].Invoke(this.NativeCollection, parameters);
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
        /// Leaves NativeCollection null, so whoever creates the collection must call
        /// SetWrappedObject before using any other member.
        /// </summary>
        internal UnicastIPAddressInformationCollection()
        {
        }

        /// <summary>
        /// Reached only through IEnumerable&lt;UnicastIPAddressInformation&gt;, because a foreach
        /// on the class type itself binds to the public non-generic GetEnumerator.
        /// </summary>
        IEnumerator<UnicastIPAddressInformation> IEnumerable<UnicastIPAddressInformation>.GetEnumerator()
        {
            return new TypedEnumerator<UnicastIPAddressInformation>(((IEnumerable) this.NativeCollection).GetEnumerator());
        }

        /// <summary>
        /// Replaces the platform collection without a type check. Wrappers already taken from the
        /// old collection keep pointing at the old elements.
        /// </summary>
        void IWrapper.SetWrappedObject(object obj)
        {
            this.NativeCollection = obj;
        }

        object IWrapper.GetWrappedObject()
        {
            return this.NativeCollection;
        }
    }
}
