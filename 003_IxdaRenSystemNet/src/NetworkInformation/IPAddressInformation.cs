/*
 * Wraps a native address-information object and forwards its three property reads through
 * reflection to methods cached in ReflectionCache, invoked on wrappedObject. Address returns a new
 * IPAddress wrapper around the native result on every read, while IsDnsEligible and IsTransient
 * return the native bool unchanged. Failures are unwrapped from TargetInvocationException. They
 * are translated to SocketException or WebException when the inner exception's exact type is the
 * cached Types[8] or Types[26], and rethrown otherwise.
 */
using System;
using Bridge;
using IxdaRen.System.Net;
using IxdaRen.System.Net.Sockets;
using IxdaRen.System.Net.NetworkInformation;

namespace IxdaRen.System.Net.NetworkInformation {
	/// <summary>
	/// All members are virtual, so derived wrappers can override each forwarded property.
	/// </summary>
	public class IPAddressInformation : IWrapper {


		/// <summary>
		/// The field is internal so the collection wrappers in this namespace can set it when
		/// wrapping elements and read it when unwrapping arguments.
		/// </summary>
		internal object wrappedObject;

		public virtual IPAddress Address {
			get {
				object retVal;
				try {
					// The native result is not checked for null, so a null result still yields an
					// IPAddress wrapper whose NativeObject is null.
					retVal = ReflectionCache.Methods[706].Invoke(this.wrappedObject, null);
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
				// The binding flags include NonPublic, so Activator finds the parameterless
				// IPAddress constructor even if it is not public.
				IPAddress ret = (IPAddress)Activator.CreateInstance(typeof(IPAddress), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, null, null);
				ret.NativeObject = retVal;
				return ret;
			}
		}

		public virtual bool IsDnsEligible {
			get {
				try {
					// The native value is read on every access; nothing is cached in this wrapper.
					return (bool)ReflectionCache.Methods[707].Invoke(this.wrappedObject, null);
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

		public virtual bool IsTransient {
			get {
				try {
					return (bool)ReflectionCache.Methods[708].Invoke(this.wrappedObject, null);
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

		/// <summary>
		/// The constructor is internal and empty. Instances come from code in this assembly, such
		/// as the collection indexer, or from reflection, and wrappedObject is filled in
		/// afterwards.
		/// </summary>
		internal IPAddressInformation() {
		}

		void IWrapper.SetWrappedObject(object obj)
		{
			// This sets the target with no check. A wrong object fails only at the next property
			// read.
			this.wrappedObject = obj;
		}

		object IWrapper.GetWrappedObject()
		{
			return this.wrappedObject;
		}
	}
}
