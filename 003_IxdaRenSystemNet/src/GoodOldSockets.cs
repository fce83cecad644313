/*
 * Exposes DNS lookups and an endpoint type by forwarding each call to an object or method held in
 * ReflectionCache. Native results are wrapped in this library's types: an instance is created
 * through a nonpublic constructor and the native object is stored in one of its fields. Every
 * member translates failures the same way. An exception whose exact type matches cached type 8
 * becomes a SocketException carrying an integer read through cached method 216. One matching
 * cached type 26 becomes a WebException built from a response and a status read through methods
 * 595 and 596, and anything else is rethrown. ExceptionExtensions attaches the native exception as
 * InnerException, and the two enumerators apply the same wrapping to each item of a native
 * sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using Bridge;
using IxdaRen.System.Net.Sockets;

namespace IxdaRen.System.Net {
	/// <summary>
	/// Static facade whose methods each pass their arguments to one cached native call. Begin
	/// methods return the native IAsyncResult unchanged, and the matching End method forwards
	/// whatever IAsyncResult it receives, so callers must pass back the object the Begin call gave
	/// them.
	/// </summary>
	public static class Dns {
		/// <summary>
		/// Calls the cached DnsBeginGetHostByName member directly instead of a Methods entry, and
		/// the catch inspects whatever exception that call raises as it stands, without unwrapping
		/// an inner exception.
		/// </summary>
		public static IAsyncResult BeginGetHostByName(string hostName, AsyncCallback requestCallback, Object stateObject) {
			try {
				return ReflectionCache.DnsBeginGetHostByName.Invoke(hostName, requestCallback, stateObject);
			}
			catch(Exception ex) {
				Type exType = ex.GetType();
				// The match is on exact type, so an instance of a subclass of the cached type
				// falls through to the final branch.
				if(exType == ReflectionCache.Types[8]) {
					// Cached method 216 is invoked on the exception itself, and its result must
					// unbox to int; that value becomes the SocketException error code.
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(ex, null);
					SocketException sockEx = new SocketException(sockErr);
					// Keeps the native exception reachable through InnerException; when
					// ExceptionExtensions reports no support, this call does nothing and the
					// translated exception has no inner exception.
					sockEx.SetInnerException(ex);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					// The wrapper stores whatever cached method 595 returns for this exception,
					// and the status from method 596 is unboxed straight to WebExceptionStatus
					// rather than converted with Enum.ToObject.
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(ex, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(ex, null);
					// Copies the native message and passes null as the inner exception, which
					// SetInnerException then sets to the original.
					WebException webEx = new WebException(ex.Message, null, status, response);
					webEx.SetInnerException(ex);
					throw webEx;
				}
				else {
					// A bare throw rethrows the original exception with its stack trace intact.
					throw;
				}
			}
		}
		/// <summary>
		/// Same forwarding and translation as BeginGetHostByName, through the cached
		/// DnsBeginResolve member; pair with EndResolve.
		/// </summary>
		public static IAsyncResult BeginResolve(string hostName, AsyncCallback requestCallback, Object stateObject) {
			try {
				return ReflectionCache.DnsBeginResolve.Invoke(hostName, requestCallback, stateObject);
			}
			catch(Exception ex) {
				Type exType = ex.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(ex, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(ex);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(ex, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(ex, null);
					WebException webEx = new WebException(ex.Message, null, status, response);
					webEx.SetInnerException(ex);
					throw webEx;
				}
				else {
					throw;
				}
			}
		}
		/// <summary>
		/// The string goes to the native call unchanged, so deciding whether it is a name or an
		/// address happens there; pair with EndGetHostAddresses.
		/// </summary>
		public static IAsyncResult BeginGetHostAddresses(string hostNameOrAddress, AsyncCallback requestCallback, Object stateObject) {
			try {
				return ReflectionCache.DnsBeginGetHostAddresses.Invoke(hostNameOrAddress, requestCallback, stateObject);
			}
			catch(Exception ex) {
				Type exType = ex.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(ex, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(ex);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(ex, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(ex, null);
					WebException webEx = new WebException(ex.Message, null, status, response);
					webEx.SetInnerException(ex);
					throw webEx;
				}
				else {
					throw;
				}
			}
		}
		/// <summary>
		/// String overload, forwarded through the cached DnsBeginGetHostEntry member with direct
		/// exception inspection like the other Begin string overloads.
		/// </summary>
		public static IAsyncResult BeginGetHostEntry(string hostNameOrAddress, AsyncCallback requestCallback, Object stateObject) {
			try {
				return ReflectionCache.DnsBeginGetHostEntry.Invoke(hostNameOrAddress, requestCallback, stateObject);
			}
			catch(Exception ex) {
				Type exType = ex.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(ex, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(ex);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(ex, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(ex, null);
					WebException webEx = new WebException(ex.Message, null, status, response);
					webEx.SetInnerException(ex);
					throw webEx;
				}
				else {
					throw;
				}
			}
		}
		/// <summary>
		/// Reads address.NativeObject before the call, so a null address throws
		/// NullReferenceException untranslated. The call goes through Methods[349] with a null
		/// target, and the catch expects failures wrapped in TargetInvocationException.
		/// </summary>
		public static IAsyncResult BeginGetHostEntry(IPAddress address, AsyncCallback requestCallback, Object stateObject) {
			object[] real = new object[] { address.NativeObject, requestCallback, stateObject };
			try {
				return (IAsyncResult)ReflectionCache.Methods[349].Invoke(null, real);
			}
			catch(TargetInvocationException ex) {
				// Only TargetInvocationException is caught, so any other exception from the invoke
				// passes through untranslated; the translation works on the inner exception.
				Exception exReal = ex.InnerException;
				Type exType = exReal.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(exReal, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(exReal);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exReal, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exReal, null);
					WebException webEx = new WebException(exReal.Message, null, status, response);
					webEx.SetInnerException(exReal);
					throw webEx;
				}
				else {
					// Throwing exReal surfaces the inner exception instead of the reflection
					// wrapper, and its stack trace restarts at this line.
					throw exReal;
				}
			}
		}
		
		/// <summary>
		/// Passes the IAsyncResult as the sole argument to cached method 350 on a null target and
		/// wraps the native host entry.
		/// </summary>
		public static IPHostEntry EndGetHostByName(IAsyncResult asyncResult) {
			object[] real = new object[] { asyncResult };
			object ret;
			try {
				ret = ReflectionCache.Methods[350].Invoke(null, real);
			}
			catch(TargetInvocationException ex) {
				Exception exReal = ex.InnerException;
				Type exType = exReal.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(exReal, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(exReal);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exReal, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exReal, null);
					WebException webEx = new WebException(exReal.Message, null, status, response);
					webEx.SetInnerException(exReal);
					throw webEx;
				}
				else {
					throw exReal;
				}
			}
			// The binding flags let Activator reach a parameterless constructor whether public or
			// not; the native result, even if null, is then stored in the handle field.
			IPHostEntry r = (IPHostEntry)Activator.CreateInstance(typeof(IPHostEntry), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, null, null);
			r.handle = ret;
			return r;
		}
		/// <summary>
		/// Same shape as EndGetHostByName, through cached method 351.
		/// </summary>
		public static IPHostEntry EndResolve(IAsyncResult asyncResult) {
			object[] real = new object[] { asyncResult };
			object ret;
			try {
				ret = ReflectionCache.Methods[351].Invoke(null, real);
			}
			catch(TargetInvocationException ex) {
				Exception exReal = ex.InnerException;
				Type exType = exReal.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(exReal, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(exReal);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exReal, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exReal, null);
					WebException webEx = new WebException(exReal.Message, null, status, response);
					webEx.SetInnerException(exReal);
					throw webEx;
				}
				else {
					throw exReal;
				}
			}
			IPHostEntry r = (IPHostEntry)Activator.CreateInstance(typeof(IPHostEntry), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, null, null);
			r.handle = ret;
			return r;
		}
		/// <summary>
		/// The native result is cast to Array so its elements can be read by index without knowing
		/// their native type.
		/// </summary>
		public static IPAddress[] EndGetHostAddresses(IAsyncResult asyncResult) {
			object[] real = new object[] { asyncResult };
			Array ret;
			try {
				ret = (Array)ReflectionCache.Methods[352].Invoke(null, real);
			}
			catch(TargetInvocationException ex) {
				Exception exReal = ex.InnerException;
				Type exType = exReal.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(exReal, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(exReal);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exReal, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exReal, null);
					WebException webEx = new WebException(exReal.Message, null, status, response);
					webEx.SetInnerException(exReal);
					throw webEx;
				}
				else {
					throw exReal;
				}
			}
			// Builds one wrapper per element, keeping order. A native array of two addresses
			// yields a two-element result wrapping elements 0 and 1, and an empty native array
			// yields an empty result.
			IPAddress[] result = new IPAddress[ret.Length];
			for(int i = 0; i < ret.Length; ++i) {
				result[i] = (IPAddress)Activator.CreateInstance(typeof(IPAddress), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, null, null);
				result[i].NativeObject = ret.GetValue(i);
			}
			return result;
		}
		/// <summary>
		/// Synchronous end step for host-entry lookups through cached method 353, wrapping the
		/// result in an IPHostEntry as the other End methods do.
		/// </summary>
		public static IPHostEntry EndGetHostEntry(IAsyncResult asyncResult) {
			object[] real = new object[] { asyncResult };
			object ret;
			try {
				ret = ReflectionCache.Methods[353].Invoke(null, real);
			}
			catch(TargetInvocationException ex) {
				Exception exReal = ex.InnerException;
				Type exType = exReal.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(exReal, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(exReal);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exReal, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exReal, null);
					WebException webEx = new WebException(exReal.Message, null, status, response);
					webEx.SetInnerException(exReal);
					throw webEx;
				}
				else {
					throw exReal;
				}
			}
			IPHostEntry r = (IPHostEntry)Activator.CreateInstance(typeof(IPHostEntry), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, null, null);
			r.handle = ret;
			return r;
		}
		/// <summary>
		/// Unwraps the address to its native object, so a null address throws before the try block;
		/// the lookup runs through cached method 354.
		/// </summary>
		public static IPHostEntry GetHostByAddress(IPAddress address) {
			object[] real = new object[] { address.NativeObject };
			object ret;
			try {
				ret = ReflectionCache.Methods[354].Invoke(null, real);
			}
			catch(TargetInvocationException ex) {
				Exception exReal = ex.InnerException;
				Type exType = exReal.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(exReal, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(exReal);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exReal, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exReal, null);
					WebException webEx = new WebException(exReal.Message, null, status, response);
					webEx.SetInnerException(exReal);
					throw webEx;
				}
				else {
					throw exReal;
				}
			}
			IPHostEntry r = (IPHostEntry)Activator.CreateInstance(typeof(IPHostEntry), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, null, null);
			r.handle = ret;
			return r;
		}
		/// <summary>
		/// The string is passed as is to cached method 355, so any parsing of the address happens
		/// in the native call.
		/// </summary>
		public static IPHostEntry GetHostByAddress(string address) {
			object[] real = new object[] { address };
			object ret;
			try {
				ret = ReflectionCache.Methods[355].Invoke(null, real);
			}
			catch(TargetInvocationException ex) {
				Exception exReal = ex.InnerException;
				Type exType = exReal.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(exReal, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(exReal);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exReal, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exReal, null);
					WebException webEx = new WebException(exReal.Message, null, status, response);
					webEx.SetInnerException(exReal);
					throw webEx;
				}
				else {
					throw exReal;
				}
			}
			IPHostEntry r = (IPHostEntry)Activator.CreateInstance(typeof(IPHostEntry), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, null, null);
			r.handle = ret;
			return r;
		}
		/// <summary>
		/// Blocking lookup through cached method 356; the result is wrapped exactly as in
		/// EndGetHostEntry.
		/// </summary>
		public static IPHostEntry GetHostEntry(string hostNameOrAddress) {
			object[] real = new object[] { hostNameOrAddress };
			object ret;
			try {
				ret = ReflectionCache.Methods[356].Invoke(null, real);
			}
			catch(TargetInvocationException ex) {
				Exception exReal = ex.InnerException;
				Type exType = exReal.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(exReal, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(exReal);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exReal, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exReal, null);
					WebException webEx = new WebException(exReal.Message, null, status, response);
					webEx.SetInnerException(exReal);
					throw webEx;
				}
				else {
					throw exReal;
				}
			}
			IPHostEntry r = (IPHostEntry)Activator.CreateInstance(typeof(IPHostEntry), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, null, null);
			r.handle = ret;
			return r;
		}
		/// <summary>
		/// Needs a non-null address for its NativeObject; the lookup runs through cached method
		/// 357.
		/// </summary>
		public static IPHostEntry GetHostEntry(IPAddress address) {
			object[] real = new object[] { address.NativeObject };
			object ret;
			try {
				ret = ReflectionCache.Methods[357].Invoke(null, real);
			}
			catch(TargetInvocationException ex) {
				Exception exReal = ex.InnerException;
				Type exType = exReal.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(exReal, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(exReal);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exReal, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exReal, null);
					WebException webEx = new WebException(exReal.Message, null, status, response);
					webEx.SetInnerException(exReal);
					throw webEx;
				}
				else {
					throw exReal;
				}
			}
			IPHostEntry r = (IPHostEntry)Activator.CreateInstance(typeof(IPHostEntry), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, null, null);
			r.handle = ret;
			return r;
		}
		/// <summary>
		/// Blocking lookup through cached method 358, with the same per-element wrapping as
		/// EndGetHostAddresses.
		/// </summary>
		public static IPAddress[] GetHostAddresses(string hostNameOrAddress) {
			object[] real = new object[] { hostNameOrAddress };
			Array ret;
			try {
				ret = (Array)ReflectionCache.Methods[358].Invoke(null, real);
			}
			catch(TargetInvocationException ex) {
				Exception exReal = ex.InnerException;
				Type exType = exReal.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(exReal, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(exReal);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exReal, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exReal, null);
					WebException webEx = new WebException(exReal.Message, null, status, response);
					webEx.SetInnerException(exReal);
					throw webEx;
				}
				else {
					throw exReal;
				}
			}
			IPAddress[] result = new IPAddress[ret.Length];
			for(int i = 0; i < ret.Length; ++i) {
				result[i] = (IPAddress)Activator.CreateInstance(typeof(IPAddress), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, null, null);
				result[i].NativeObject = ret.GetValue(i);
			}
			return result;
		}
		/// <summary>
		/// Blocking lookup through cached method 359, wrapped in an IPHostEntry via its handle
		/// field.
		/// </summary>
		public static IPHostEntry GetHostByName(string hostName) {
			object[] real = new object[] { hostName };
			object ret;
			try {
				ret = ReflectionCache.Methods[359].Invoke(null, real);
			}
			catch(TargetInvocationException ex) {
				Exception exReal = ex.InnerException;
				Type exType = exReal.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(exReal, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(exReal);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exReal, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exReal, null);
					WebException webEx = new WebException(exReal.Message, null, status, response);
					webEx.SetInnerException(exReal);
					throw webEx;
				}
				else {
					throw exReal;
				}
			}
			IPHostEntry r = (IPHostEntry)Activator.CreateInstance(typeof(IPHostEntry), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, null, null);
			r.handle = ret;
			return r;
		}
		/// <summary>
		/// Calls the cached DnsGetHostName member directly, so like the Begin string overloads it
		/// inspects exceptions as thrown and rethrows others with a bare throw.
		/// </summary>
		public static string GetHostName() {
			try {
				return ReflectionCache.DnsGetHostName.Invoke();

			}
			catch(Exception ex) {
				Type exType = ex.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(ex, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(ex);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(ex, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(ex, null);
					WebException webEx = new WebException(ex.Message, null, status, response);
					webEx.SetInnerException(ex);
					throw webEx;
				}
				else {
					throw;
				}
			}
		}
		/// <summary>
		/// Blocking lookup through cached method 361, with the shared translation and IPHostEntry
		/// wrapping.
		/// </summary>
		public static IPHostEntry Resolve(string hostName) {
			object[] real = new object[] { hostName };
			object ret;
			try {
				ret = ReflectionCache.Methods[361].Invoke(null, real);
			}
			catch(TargetInvocationException ex) {
				Exception exReal = ex.InnerException;
				Type exType = exReal.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(exReal, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(exReal);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exReal, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exReal, null);
					WebException webEx = new WebException(exReal.Message, null, status, response);
					webEx.SetInnerException(exReal);
					throw webEx;
				}
				else {
					throw exReal;
				}
			}
			IPHostEntry r = (IPHostEntry)Activator.CreateInstance(typeof(IPHostEntry), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, null, null);
			r.handle = ret;
			return r;
		}
	}
	/// <summary>
	/// Wraps a native endpoint held in NativeObject. The internal constructor leaves it null, so it
	/// is filled after construction by factory code here or through IWrapper.SetWrappedObject.
	/// </summary>
	public class EndPoint : IWrapper {
		internal object NativeObject;
		/// <summary>
		/// The native value goes through Enum.ToObject, which maps it by numeric value onto this
		/// library's AddressFamily. No exception translation is applied here.
		/// </summary>
		public virtual AddressFamily AddressFamily {
			get {
				object[] real = null;
				AddressFamily r = (AddressFamily)Enum.ToObject(typeof(AddressFamily), ReflectionCache.Methods[305].Invoke(this.NativeObject, real));
				return r;
			}
		}

		/// <summary>
		/// Reads address.Instance, so address must not be null, and passes it to cached method 306
		/// invoked on this endpoint's native object.
		/// </summary>
		public virtual EndPoint Create(SocketAddress address) {
			object[] real = new object[] { address.Instance };
			object ret;
			try {
				ret = ReflectionCache.Methods[306].Invoke(this.NativeObject, real);
			}
			catch(TargetInvocationException ex) {
				Exception exReal = ex.InnerException;
				Type exType = exReal.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(exReal, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(exReal);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exReal, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exReal, null);
					WebException webEx = new WebException(exReal.Message, null, status, response);
					webEx.SetInnerException(exReal);
					throw webEx;
				}
				else {
					throw exReal;
				}
			}
			// On an exact type match with cached type 14, the caller gets an IPEndPoint wrapper,
			// so a later is-IPEndPoint test succeeds. Any other type, subclasses included, gets a
			// plain EndPoint.
			if(ret.GetType() == ReflectionCache.Types[14]) {
				IPEndPoint rIp = (IPEndPoint)Activator.CreateInstance(typeof(IPEndPoint), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, null, null);
				rIp.NativeObject = ret;
				return rIp;
			}
			EndPoint r = (EndPoint)Activator.CreateInstance(typeof(EndPoint), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, null, null);
			r.NativeObject = ret;
			return r;
		}
		/// <summary>
		/// Invokes cached method 307 on the native endpoint with no arguments and stores the native
		/// result in a new SocketAddress's Instance field.
		/// </summary>
		public virtual SocketAddress Serialize() {
			object[] real = null;
			object ret;
			try {
				ret = ReflectionCache.Methods[307].Invoke(this.NativeObject, real);
			}
			catch(TargetInvocationException ex) {
				Exception exReal = ex.InnerException;
				Type exType = exReal.GetType();
				if(exType == ReflectionCache.Types[8]) {
					int sockErr = (int)ReflectionCache.Methods[216].Invoke(exReal, null);
					SocketException sockEx = new SocketException(sockErr);
					sockEx.SetInnerException(exReal);
					throw sockEx;
				}
				else if(exType == ReflectionCache.Types[26]) {
					WebResponse response = new WebResponse() { wrappedResponse = ReflectionCache.Methods[595].Invoke(exReal, null) };
					WebExceptionStatus status = (WebExceptionStatus)ReflectionCache.Methods[596].Invoke(exReal, null);
					WebException webEx = new WebException(exReal.Message, null, status, response);
					webEx.SetInnerException(exReal);
					throw webEx;
				}
				else {
					throw exReal;
				}
			}
			SocketAddress r = (SocketAddress)Activator.CreateInstance(typeof(SocketAddress), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, null, null);
			r.Instance = ret;
			return r;
		}
		/// <summary>
		/// Internal, so outside code cannot create endpoints directly; the Activator calls reach it
		/// through the NonPublic binding flag.
		/// </summary>
		internal EndPoint() {}
		/// <summary>
		/// Lets generic code such as the enumerators below bind a native object to an instance
		/// after it is constructed.
		/// </summary>
		void IWrapper.SetWrappedObject(object obj) {
			this.NativeObject = obj;
		}
		object IWrapper.GetWrappedObject() {
			return this.NativeObject;
		}
	}
}


namespace Bridge {
	/// <summary>
	/// Non-generic enumerator that forwards movement to a native enumerator and wraps each item in
	/// a new instance of ElementType.
	/// </summary>
	internal class WrappedEnumerator : System.Collections.IEnumerator {
		internal System.Collections.IEnumerator InnerEnumerator;
		/// <summary>
		/// Must name a type with a parameterless constructor reachable by the given flags that also
		/// implements IWrapper, or Current throws.
		/// </summary>
		internal System.Type ElementType;

		public WrappedEnumerator(System.Collections.IEnumerator innerEnumerator, System.Type elementType) {
			InnerEnumerator = innerEnumerator;
			this.ElementType = elementType;
		}

		public bool MoveNext() {
			return InnerEnumerator.MoveNext();
		}

		/// <summary>
		/// Forwarded as is, so whether Reset is supported depends on the inner enumerator.
		/// </summary>
		public void Reset() {
			InnerEnumerator.Reset();
		}

		/// <summary>
		/// Each read builds a fresh wrapper, so reading Current twice yields two distinct objects
		/// around the same native value. Reading out of range raises whatever the inner enumerator
		/// raises.
		/// </summary>
		public object Current {
			get {
				object value = InnerEnumerator.Current;
				object ret = Activator.CreateInstance(this.ElementType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
				((IWrapper)ret).SetWrappedObject(value);
				return ret;
			}
		}
	}
	
	/// <summary>
	/// Generic counterpart of WrappedEnumerator; T0 must implement IWrapper and have a reachable
	/// parameterless constructor, or Current throws InvalidCastException or a creation error.
	/// </summary>
	internal class TypedEnumerator<T0> : System.Collections.Generic.IEnumerator<T0> {
		internal System.Collections.IEnumerator InnerEnumerator;
		public TypedEnumerator(System.Collections.IEnumerator innerEnumerator) {
			InnerEnumerator = innerEnumerator;
		}

		public bool MoveNext() {
			return InnerEnumerator.MoveNext();
		}

		public void Reset() {
			InnerEnumerator.Reset();
		}

		/// <summary>
		/// Both Current getters build a new T0 per read in the same way, so the generic and
		/// non-generic views return separate wrappers around the same native item.
		/// </summary>
		T0 System.Collections.Generic.IEnumerator<T0>.Current {
			get {
				object ret1 = InnerEnumerator.Current;
				T0 ret = (T0)Activator.CreateInstance(typeof(T0), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
				((IWrapper)(object)ret).SetWrappedObject(ret1);
				return ret;
			}
		}

		public object Current {
			get {
				object ret1 = InnerEnumerator.Current;
				object ret = Activator.CreateInstance(typeof(T0), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
				((IWrapper)ret).SetWrappedObject(ret1);
				return ret;
			}
		}

		/// <summary>
		/// The inner enumerator must implement IDisposable, otherwise the cast throws
		/// InvalidCastException.
		/// </summary>
		public void Dispose() {
			((IDisposable)(object)InnerEnumerator).Dispose();
		}
	}
	/// <summary>
	/// Lets the translating catch blocks set a message or inner exception after construction by
	/// writing nonpublic Exception fields through reflection.
	/// </summary>
	internal static class ExceptionExtensions {
		private static readonly FieldInfo messageField = null;
		private static readonly FieldInfo innerExceptionField = null;
		/// <summary>
		/// Starts true, but the static constructor overwrites it before either setter can run; when
		/// false, both setters return without effect.
		/// </summary>
		private static readonly bool isSupported = true;

		static ExceptionExtensions() {
			// Support depends on whether a type named by a string-table entry resolves. If it does
			// not, the field lookups are skipped and both fields stay null.
			isSupported = Type.GetType(Localization.StringTable.GetText000()) != null;
			if(!isSupported) {
				return;
			}
			// Looks up nonpublic instance fields declared on Exception by names from the string
			// table; GetField returns null when no such field exists.
			messageField = typeof(Exception).GetField(Localization.StringTable.GetText001(), BindingFlags.NonPublic | BindingFlags.Instance);
			innerExceptionField = typeof(Exception).GetField(Localization.StringTable.GetText002(), BindingFlags.NonPublic | BindingFlags.Instance);
		}

		/// <summary>
		/// Writes the message field directly, replacing the message supplied at construction.
		/// </summary>
		public static void SetExceptionMessage(this Exception ex, string message) {
			if(!isSupported) {
				return;
			}
			messageField.SetValue(ex, message);
		}

		/// <summary>
		/// Called by every translating catch block above on the exception about to be thrown, so it
		/// must run before the throw.
		/// </summary>
		public static void SetInnerException(this Exception arg, Exception innerException) {
			if(!isSupported) {
				return;
			}
			innerExceptionField.SetValue(arg, innerException);
		}
	}
}
