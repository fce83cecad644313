/*
 * Presents a native collection object as an ICollection<IPAddress> by forwarding each member
 * through reflection to methods cached in ReflectionCache, invoked on the object held in
 * wrappedObject. Callers get back IPAddress wrappers whose NativeObject is the native element, and
 * the IPAddress values they pass in are unwrapped to their NativeObject before the native call.
 * When a reflective call fails with TargetInvocationException, the inner exception is unwrapped.
 * If its exact type is the cached type at Types[8] or Types[26], it is rebuilt as this library's
 * SocketException or WebException; any other inner exception is rethrown. wrappedObject must be
 * set, through IWrapper.SetWrappedObject or directly by code in this assembly, before any member
 * is used.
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
	/// The only constructor is internal, so instances come from code in this assembly or from
	/// reflection. The only state is wrappedObject, so two wrappers over the same native collection
	/// see each other's changes.
	/// </summary>
	public class IPAddressCollection : ICollection<IPAddress>, IEnumerable<IPAddress>, IEnumerable, IWrapper {


		/// <summary>
		/// Every member forwards to this native collection. It is null until set, and a reflective
		/// instance call on a null target fails with TargetException, which the catch blocks here
		/// do not translate.
		/// </summary>
		internal object wrappedObject;

		public virtual int Count {
			get {
				try {
					// Count is read from the native object on every access, not cached, so it
					// reflects Add, Remove and Clear at once.
					return (int)ReflectionCache.Methods[694].Invoke(this.wrappedObject, null);
				}
				catch (global::System.Reflection.TargetInvocationException exc) {
					global::System.Exception exc2 = exc.InnerException;
					// The match uses GetType() ==, so only the exact cached type is translated,
					// and a subclass of it falls through to the plain rethrow.
					if (exc2.GetType() == ReflectionCache.Types[8]) {
						// The int returned by the cached method at Methods[216] becomes the
						// SocketException error code, and the native exception is kept as its
						// inner exception.
						int code = (int)ReflectionCache.Methods[216].Invoke(exc2, null);
						SocketException exc3 = new SocketException(code);
						ExceptionExtensions.SetInnerException(exc3, exc2);
						throw exc3;
					}
					if (exc2.GetType() == ReflectionCache.Types[26]) {
						// A WebResponse is built around the object from Methods[595], and the
						// status from Methods[596] is cast to WebExceptionStatus. The native
						// message is copied.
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
					// Read-only state is reported by the native collection; Add, Clear and Remove
					// here do not check it first.
					return (bool)ReflectionCache.Methods[695].Invoke(this.wrappedObject, null);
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

		public virtual IPAddress this[int index] {
			get {
				object retVal;
				try {
					// This wrapper does no range check of its own; any failure for a bad index
					// comes from the native call and passes through the handler below.
					retVal = ReflectionCache.Methods[696].Invoke(this.wrappedObject, new object[] { index } );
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
				// A fresh wrapper is made on each read, and the NonPublic binding lets Activator
				// find a parameterless constructor that is not public. Reading the same index
				// twice therefore yields two distinct IPAddress objects over one native element.
				IPAddress ret = (IPAddress)Activator.CreateInstance(typeof(IPAddress), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, null, null);
				ret.NativeObject = retVal;
				return ret;
			}
		}

		public virtual void Add(IPAddress address) {
			try {
				// A null address throws NullReferenceException when NativeObject is read, before
				// the native Add runs. That exception is not a TargetInvocationException, so it
				// passes the catch unchanged.
				ReflectionCache.Methods[688].Invoke(this.wrappedObject, new object[] { address.NativeObject } );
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
				ReflectionCache.Methods[689].Invoke(this.wrappedObject, null);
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

		public virtual bool Contains(IPAddress address) {
			try {
				// The match is decided by the native Contains on the unwrapped object, not by the
				// identity of the IPAddress wrapper.
				return (bool)ReflectionCache.Methods[690].Invoke(this.wrappedObject, new object[] { address.NativeObject } );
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

		public virtual void CopyTo(IPAddress[] array, int offset) {
			// The staging array has the cached element type Types[16] and the full length of
			// array. A null array throws NullReferenceException here.
			Array temp = Array.CreateInstance(ReflectionCache.Types[16], array.Length);
			for (int i = 0; i < temp.Length; i++) {
				// Each slot receives the native object of the caller's element at the same index,
				// or null where the caller's slot is null.
				temp.SetValue(array[i] != null ? array[i].NativeObject : null, i);
			}
			try {
				ReflectionCache.Methods[691].Invoke(this.wrappedObject, new object[] { temp, offset } );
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
			// The caller's array is then filled from the indexer, and temp is not read back. With
			// Count 3 and offset 2, array[2], array[3] and array[4] receive new wrappers for
			// native elements 0, 1 and 2. An index past the end of array throws
			// IndexOutOfRangeException outside the try.
			int count = Count;
			for (int i = 0; i < count; i++) {
				array[offset + i] = this[i];
			}
		}

		/// <summary>
		/// foreach over a variable typed as this class binds to this public non-generic method and
		/// yields object. The cast throws InvalidCastException if the native object is not
		/// IEnumerable.
		/// </summary>
		public virtual IEnumerator GetEnumerator() {
			IEnumerator en = ((IEnumerable)this.wrappedObject).GetEnumerator();
			return new WrappedEnumerator(en, (typeof(IPAddress)));
		}

		public virtual bool Remove(IPAddress address) {
			bool retVal;
			try {
				// The native bool is returned unchanged. A null address fails as it does in Add.
				retVal = (bool)ReflectionCache.Methods[693].Invoke(this.wrappedObject, new object[] { address.NativeObject } );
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
		/// The constructor is empty, so a new instance keeps a null wrappedObject until it is set.
		/// </summary>
		internal IPAddressCollection() {
		}

		/// <summary>
		/// Only code that holds the collection as IEnumerable&lt;IPAddress&gt;, such as LINQ,
		/// reaches this method. It wraps the same native enumerator in
		/// TypedEnumerator&lt;IPAddress&gt;.
		/// </summary>
		global::System.Collections.Generic.IEnumerator<IPAddress> global::System.Collections.Generic.IEnumerable<IPAddress>.GetEnumerator() {
			IEnumerator en = ((IEnumerable)this.wrappedObject).GetEnumerator();
			return new TypedEnumerator<IPAddress>(en);
		}

		void IWrapper.SetWrappedObject(object obj)
		{
			// This replaces the target with no check. A wrong object only fails at the next
			// reflective call.
			this.wrappedObject = obj;
		}

		object IWrapper.GetWrappedObject()
		{
			return this.wrappedObject;
		}
	}
}
