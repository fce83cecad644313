/*
 * Wraps a framework collection of multicast address entries so callers see this library's
 * MulticastIPAddressInformation instead of the framework element type. Every member forwards
 * through InvokeInner to WrappedInstance, passing each element argument as its wrappedObject.
 * Results come back as framework objects and are wrapped in new MulticastIPAddressInformation
 * instances as they are read. InvokeInner turns framework errors into this library's exceptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Bridge;
using IxdaRen.System.Net.Sockets;

namespace IxdaRen.System.Net.NetworkInformation {
	/// <summary>
	/// Wrapper over a framework collection of multicast address entries held in WrappedInstance.
	/// Elements cross as their framework objects and are wrapped again as they are read.
	/// </summary>
	public class MulticastIPAddressInformationCollection : ICollection<MulticastIPAddressInformation>, IEnumerable<MulticastIPAddressInformation>, IEnumerable, IWrapper {
		/// <summary>
		/// Stays null after the internal constructor until IWrapper.SetWrappedObject assigns it;
		/// until then every member fails.
		/// </summary>
		internal object WrappedInstance;

		public virtual int Count {
			get { return (int)InvokeInner(669, null); }
		}

		public virtual bool IsReadOnly {
			get { return (bool)InvokeInner(670, null); }
		}

		public virtual MulticastIPAddressInformation this[int index] {
			get {
				// Each read builds a new wrapper around the framework element, so two reads of the
				// same index give two distinct wrapper objects.
				object item = InvokeInner(671, new object[] { index });
				MulticastIPAddressInformation information = (MulticastIPAddressInformation)Activator.CreateInstance(typeof(MulticastIPAddressInformation), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
				information.wrappedObject = item;
				return information;
			}
		}

		public virtual void Add(MulticastIPAddressInformation address) {
			// A null address throws NullReferenceException here, before the framework is reached,
			// so it is not translated.
			InvokeInner(663, new object[] { address.wrappedObject });
		}

		public virtual void Clear() {
			InvokeInner(664, null);
		}

		public virtual bool Contains(MulticastIPAddressInformation address) {
			return (bool)InvokeInner(665, new object[] { address.wrappedObject });
		}

		/// <summary>
		/// The framework copies into an array of its own element type; the copied entries are then
		/// wrapped into the caller's array from offset on.
		/// </summary>
		public virtual void CopyTo(MulticastIPAddressInformation[] array, int offset) {
			// The temporary array matches the caller's length so the framework checks offset and
			// room against the same size. Only non-null slots from offset on are written. Example:
			// length 5, offset 2 and two entries fill array[2] and array[3]; array[0], array[1]
			// and array[4] keep their old values.
			Array temp = Array.CreateInstance(ReflectionCache.Types[33], array.Length);
			InvokeInner(666, new object[] { temp, offset });
			for (int i = offset; i < temp.Length; i++) {
				if (temp.GetValue(i) != null) {
					MulticastIPAddressInformation information = (MulticastIPAddressInformation)Activator.CreateInstance(typeof(MulticastIPAddressInformation), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
					information.wrappedObject = temp.GetValue(i);
					array[i] = information;
				}
			}
		}

		public virtual bool Remove(MulticastIPAddressInformation address) {
			return (bool)InvokeInner(668, new object[] { address.wrappedObject });
		}

		public virtual IEnumerator GetEnumerator() {
			// The non-generic enumerator is given the wrapper type, while the generic one gets it
			// from its type argument; both read the framework collection's own enumerator.
			return new WrappedEnumerator(((IEnumerable)this.WrappedInstance).GetEnumerator(), typeof(MulticastIPAddressInformation));
		}

		IEnumerator<MulticastIPAddressInformation> IEnumerable<MulticastIPAddressInformation>.GetEnumerator() {
			return new TypedEnumerator<MulticastIPAddressInformation>(((IEnumerable)this.WrappedInstance).GetEnumerator());
		}

		internal MulticastIPAddressInformationCollection() {
		}

		void IWrapper.SetWrappedObject(object obj) {
			this.WrappedInstance = obj;
		}

		object IWrapper.GetWrappedObject() {
			return this.WrappedInstance;
		}

		/// <summary>
		/// Only TargetInvocationException, the framework method's own failure, is translated. A
		/// failure of the reflection call itself passes through unchanged.
		/// </summary>
		private object InvokeInner(int methodIndex, object[] arguments) {
			try {
				return ReflectionCache.Methods[methodIndex].Invoke(this.WrappedInstance, arguments);
			} catch (TargetInvocationException e) {
				throw global::IxdaRen.System.Net.Sockets.NetworkStream.TranslateException(e);
			}
		}
	}
}
