/*
 * Presents a native collection of address-information objects as an
 * ICollection<IPAddressInformation>, forwarding each member through reflection to cached methods
 * invoked on wrappedObject. Elements cross the boundary through the internal wrappedObject field:
 * arguments are unwrapped before each native call. The indexer wraps each native element in a new
 * object, choosing MulticastIPAddressInformation, UnicastIPAddressInformation or the base class by
 * the element's exact runtime type. Native failures arrive inside TargetInvocationException and
 * are unwrapped. They become SocketException or WebException for the exact cached types at
 * Types[8] and Types[26], and are rethrown otherwise. wrappedObject must be set before any member
 * is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Bridge;
using IxdaRen.System.Net;
using IxdaRen.System.Net.Sockets;
using IxdaRen.System.Net.NetworkInformation;

namespace IxdaRen.System.Net.NetworkInformation {
	/// <summary>
	/// This class mirrors IPAddressCollection member for member. The differences are the cached
	/// method indices, the element type, the use of wrappedObject instead of NativeObject, and the
	/// subtype choice in the indexer. A change to the shared exception translation must be made in
	/// both classes.
	/// </summary>
	public class IPAddressInformationCollection : ICollection<IPAddressInformation>, IEnumerable<IPAddressInformation>, IEnumerable, IWrapper {


		/// <summary>
		/// This holds the native collection. It is null until set through IWrapper.SetWrappedObject
		/// or directly by code in this assembly.
		/// </summary>
		internal object wrappedObject;

		public virtual int Count {
			get {
				try {
					// Count is read from the native object each time, so CopyTo uses the count at
					// the moment it runs.
					return (int)ReflectionCache.Methods[703].Invoke(this.wrappedObject, null);
				}
				catch (global::System.Reflection.TargetInvocationException exc) {
					// The inner exception is what the native member threw; the reflection wrapper
					// around it is discarded.
					global::System.Exception exc2 = exc.InnerException;
					if (exc2.GetType() == ReflectionCache.Types[8]) {
						// The SocketException takes its error code from the int that the cached
						// method at Methods[216] returns for the native exception.
						int code = (int)ReflectionCache.Methods[216].Invoke(exc2, null);
						SocketException exc3 = new SocketException(code);
						ExceptionExtensions.SetInnerException(exc3, exc2);
						throw exc3;
					}
					if (exc2.GetType() == ReflectionCache.Types[26]) {
						// The WebException carries the native message, a WebResponse around the
						// object from Methods[595], and the status from Methods[596]. The native
						// exception is attached as its inner exception.
						WebResponse resp = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exc2, null) };
						WebExceptionStatus stat = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exc2, null);
						WebException exc3 = new WebException(exc2.Message, null, stat, resp);
						ExceptionExtensions.SetInnerException(exc3, exc2);
						throw exc3;
					}
					throw exc2;
				}
			}
		}

		public virtual bool IsReadOnly {
			get {
				try {
					// Read-only state is left to the native side; Add, Clear and Remove here do
					// not consult it.
					return (bool)ReflectionCache.Methods[704].Invoke(this.wrappedObject, null);
				}
				catch (global::System.Reflection.TargetInvocationException exc) {
					global::System.Exception exc2 = exc.InnerException;
					if (exc2.GetType() == ReflectionCache.Types[8]) {
						int code = (int)ReflectionCache.Methods[216].Invoke(exc2, null);
						SocketException exc3 = new SocketException(code);
						ExceptionExtensions.SetInnerException(exc3, exc2);
						throw exc3;
					}
					if (exc2.GetType() == ReflectionCache.Types[26]) {
						WebResponse resp = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exc2, null) };
						WebExceptionStatus stat = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exc2, null);
						WebException exc3 = new WebException(exc2.Message, null, stat, resp);
						ExceptionExtensions.SetInnerException(exc3, exc2);
						throw exc3;
					}
					throw exc2;
				}
			}
		}

		public virtual IPAddressInformation this[int index] {
			get {
				object retVal;
				try {
					// There is no range check here; a bad index fails in the native call and is
					// reported through the handler below.
					retVal = ReflectionCache.Methods[705].Invoke(this.wrappedObject, new object[] { index } );
				}
				catch (global::System.Reflection.TargetInvocationException exc) {
					global::System.Exception exc2 = exc.InnerException;
					if (exc2.GetType() == ReflectionCache.Types[8]) {
						int code = (int)ReflectionCache.Methods[216].Invoke(exc2, null);
						SocketException exc3 = new SocketException(code);
						ExceptionExtensions.SetInnerException(exc3, exc2);
						throw exc3;
					}
					if (exc2.GetType() == ReflectionCache.Types[26]) {
						WebResponse resp = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exc2, null) };
						WebExceptionStatus stat = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exc2, null);
						WebException exc3 = new WebException(exc2.Message, null, stat, resp);
						ExceptionExtensions.SetInnerException(exc3, exc2);
						throw exc3;
					}
					throw exc2;
				}
				// A null element throws NullReferenceException at GetType, before any wrapper is
				// chosen. The checks use exact type equality, so a native subclass of either
				// cached type falls through to the base wrapper.
				if (retVal.GetType() == ReflectionCache.Types[33]) {
					// The specific wrapper is returned typed as IPAddressInformation, so callers
					// test or cast to learn which kind they received.
					MulticastIPAddressInformation multicast = (MulticastIPAddressInformation)Activator.CreateInstance(typeof(MulticastIPAddressInformation), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, null, null);
					multicast.wrappedObject = retVal;
					return multicast;
				}
				if (retVal.GetType() == ReflectionCache.Types[39]) {
					UnicastIPAddressInformation unicast = (UnicastIPAddressInformation)Activator.CreateInstance(typeof(UnicastIPAddressInformation), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, null, null);
					unicast.wrappedObject = retVal;
					return unicast;
				}
				// This is the fallback for every other element type: a plain IPAddressInformation
				// wrapper.
				IPAddressInformation ret = (IPAddressInformation)Activator.CreateInstance(typeof(IPAddressInformation), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, null, null);
				ret.wrappedObject = retVal;
				return ret;
			}
		}

		public virtual void Add(IPAddressInformation address) {
			try {
				// A null address throws NullReferenceException when wrappedObject is read, before
				// the native call, and that exception bypasses the catch.
				ReflectionCache.Methods[697].Invoke(this.wrappedObject, new object[] { address.wrappedObject } );
			}
			catch (global::System.Reflection.TargetInvocationException exc) {
				global::System.Exception exc2 = exc.InnerException;
				if (exc2.GetType() == ReflectionCache.Types[8]) {
					int code = (int)ReflectionCache.Methods[216].Invoke(exc2, null);
					SocketException exc3 = new SocketException(code);
					ExceptionExtensions.SetInnerException(exc3, exc2);
					throw exc3;
				}
				if (exc2.GetType() == ReflectionCache.Types[26]) {
					WebResponse resp = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exc2, null) };
					WebExceptionStatus stat = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exc2, null);
					WebException exc3 = new WebException(exc2.Message, null, stat, resp);
					ExceptionExtensions.SetInnerException(exc3, exc2);
					throw exc3;
				}
				throw exc2;
			}
		}

		public virtual void Clear() {
			try {
				ReflectionCache.Methods[698].Invoke(this.wrappedObject, null);
			}
			catch (global::System.Reflection.TargetInvocationException exc) {
				global::System.Exception exc2 = exc.InnerException;
				if (exc2.GetType() == ReflectionCache.Types[8]) {
					int code = (int)ReflectionCache.Methods[216].Invoke(exc2, null);
					SocketException exc3 = new SocketException(code);
					ExceptionExtensions.SetInnerException(exc3, exc2);
					throw exc3;
				}
				if (exc2.GetType() == ReflectionCache.Types[26]) {
					WebResponse resp = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exc2, null) };
					WebExceptionStatus stat = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exc2, null);
					WebException exc3 = new WebException(exc2.Message, null, stat, resp);
					ExceptionExtensions.SetInnerException(exc3, exc2);
					throw exc3;
				}
				throw exc2;
			}
		}

		public virtual bool Contains(IPAddressInformation address) {
			try {
				// The match is decided by the native Contains on the unwrapped object, not by
				// wrapper identity.
				return (bool)ReflectionCache.Methods[699].Invoke(this.wrappedObject, new object[] { address.wrappedObject } );
			}
			catch (global::System.Reflection.TargetInvocationException exc) {
				global::System.Exception exc2 = exc.InnerException;
				if (exc2.GetType() == ReflectionCache.Types[8]) {
					int code = (int)ReflectionCache.Methods[216].Invoke(exc2, null);
					SocketException exc3 = new SocketException(code);
					ExceptionExtensions.SetInnerException(exc3, exc2);
					throw exc3;
				}
				if (exc2.GetType() == ReflectionCache.Types[26]) {
					WebResponse resp = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exc2, null) };
					WebExceptionStatus stat = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exc2, null);
					WebException exc3 = new WebException(exc2.Message, null, stat, resp);
					ExceptionExtensions.SetInnerException(exc3, exc2);
					throw exc3;
				}
				throw exc2;
			}
		}

		public virtual void CopyTo(IPAddressInformation[] array, int offset) {
			// The staging array uses the cached element type Types[38] and the full length of
			// array, not array.Length minus offset.
			Array temp = Array.CreateInstance(ReflectionCache.Types[38], array.Length);
			for (int i = 0; i < temp.Length; i++) {
				// Null slots in the caller's array stay null in temp; every other slot contributes
				// its native object.
				temp.SetValue(array[i] != null ? array[i].wrappedObject : null, i);
			}
			try {
				ReflectionCache.Methods[700].Invoke(this.wrappedObject, new object[] { temp, offset } );
			}
			catch (global::System.Reflection.TargetInvocationException exc) {
				global::System.Exception exc2 = exc.InnerException;
				if (exc2.GetType() == ReflectionCache.Types[8]) {
					int code = (int)ReflectionCache.Methods[216].Invoke(exc2, null);
					SocketException exc3 = new SocketException(code);
					ExceptionExtensions.SetInnerException(exc3, exc2);
					throw exc3;
				}
				if (exc2.GetType() == ReflectionCache.Types[26]) {
					WebResponse resp = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exc2, null) };
					WebExceptionStatus stat = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exc2, null);
					WebException exc3 = new WebException(exc2.Message, null, stat, resp);
					ExceptionExtensions.SetInnerException(exc3, exc2);
					throw exc3;
				}
				throw exc2;
			}
			// The caller's array is filled from the indexer, not from temp. With Count 2 and
			// offset 1, array[1] and array[2] get new wrappers for native elements 0 and 1, each
			// subtype chosen as in the indexer.
			int count = Count;
			for (int i = 0; i < count; i++) {
				array[offset + i] = this[i];
			}
		}

		/// <summary>
		/// foreach over a variable typed as this class binds here and yields object.
		/// WrappedEnumerator receives IPAddressInformation as a Type value.
		/// </summary>
		public virtual IEnumerator GetEnumerator() {
			IEnumerator en = ((IEnumerable)this.wrappedObject).GetEnumerator();
			return new WrappedEnumerator(en, (typeof(IPAddressInformation)));
		}

		public virtual bool Remove(IPAddressInformation address) {
			bool retVal;
			try {
				// The native bool is returned unchanged, since this wrapper does no lookup of its
				// own.
				retVal = (bool)ReflectionCache.Methods[702].Invoke(this.wrappedObject, new object[] { address.wrappedObject } );
			}
			catch (global::System.Reflection.TargetInvocationException exc) {
				global::System.Exception exc2 = exc.InnerException;
				if (exc2.GetType() == ReflectionCache.Types[8]) {
					int code = (int)ReflectionCache.Methods[216].Invoke(exc2, null);
					SocketException exc3 = new SocketException(code);
					ExceptionExtensions.SetInnerException(exc3, exc2);
					throw exc3;
				}
				if (exc2.GetType() == ReflectionCache.Types[26]) {
					WebResponse resp = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exc2, null) };
					WebExceptionStatus stat = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exc2, null);
					WebException exc3 = new WebException(exc2.Message, null, stat, resp);
					ExceptionExtensions.SetInnerException(exc3, exc2);
					throw exc3;
				}
				throw exc2;
			}
			return retVal;
		}

		/// <summary>
		/// The constructor is empty and internal, so only code in this assembly or reflection
		/// creates instances, and wrappedObject starts null.
		/// </summary>
		internal IPAddressInformationCollection() {
		}

		/// <summary>
		/// Only code that holds the collection as IEnumerable&lt;IPAddressInformation&gt;, such as
		/// LINQ, reaches this method. TypedEnumerator gets the element type as its type argument.
		/// </summary>
		global::System.Collections.Generic.IEnumerator<IPAddressInformation> global::System.Collections.Generic.IEnumerable<IPAddressInformation>.GetEnumerator() {
			IEnumerator en = ((IEnumerable)this.wrappedObject).GetEnumerator();
			return new TypedEnumerator<IPAddressInformation>(en);
		}

		void IWrapper.SetWrappedObject(object obj)
		{
			// This replaces the target without a check. A wrong object only fails at the next
			// reflective call.
			this.wrappedObject = obj;
		}

		object IWrapper.GetWrappedObject()
		{
			return this.wrappedObject;
		}
	}
}
