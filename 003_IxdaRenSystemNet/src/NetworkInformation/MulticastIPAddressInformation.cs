using System;
using System.Reflection;
using Bridge;
using IxdaRen.System.Net.Sockets;

namespace IxdaRen.System.Net.NetworkInformation {
	/// <summary>
	/// The multicast form of IPAddressInformation, made by IPAddressInformationCollection for a
	/// framework multicast entry. It forwards to the inherited wrappedObject.
	/// </summary>
	public class MulticastIPAddressInformation : IPAddressInformation {
		public virtual long AddressPreferredLifetime {
			get { return (long)InvokeInner(672); }
		}

		public virtual long AddressValidLifetime {
			get { return (long)InvokeInner(673); }
		}

		public virtual long DhcpLeaseLifetime {
			get { return (long)InvokeInner(674); }
		}

		/// <summary>
		/// The three enums are converted by number, so this library's enums keep the framework's
		/// values.
		/// </summary>
		public virtual DuplicateAddressDetectionState DuplicateAddressDetectionState {
			get { return (DuplicateAddressDetectionState)Enum.ToObject(typeof(DuplicateAddressDetectionState), InvokeInner(675)); }
		}

		public virtual PrefixOrigin PrefixOrigin {
			get { return (PrefixOrigin)Enum.ToObject(typeof(PrefixOrigin), InvokeInner(676)); }
		}

		public virtual SuffixOrigin SuffixOrigin {
			get { return (SuffixOrigin)Enum.ToObject(typeof(SuffixOrigin), InvokeInner(677)); }
		}

		internal MulticastIPAddressInformation() {
		}

		private object InvokeInner(int methodIndex) {
			try {
				return ReflectionCache.Methods[methodIndex].Invoke(this.wrappedObject, null);
			} catch (TargetInvocationException e) {
				throw global::IxdaRen.System.Net.Sockets.NetworkStream.TranslateException(e);
			}
		}
	}
}
