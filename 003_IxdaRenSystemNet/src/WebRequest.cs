/*
 * Exposes a request object held in NativeRequest through request settings, synchronous and
 * Begin/End asynchronous calls, and static factory and default-setting members. Instance members
 * invoke an entry of ReflectionCache.ff at a fixed index with NativeRequest as the target; static
 * members either invoke an entry with a null target or call a ReflectionCache method directly.
 * Every member runs the same exception translation: one exact inner exception type becomes an
 * IxdaRen.System.Net.Sockets.SocketException, another becomes a WebException carrying a wrapped
 * WebResponse, and anything else propagates. Factory and response methods pick the HTTP-specific
 * or plain wrapper by the exact runtime type of the native result. NativeRequest is the only
 * state, shared by all instance members, and must be set before any of them runs.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.IO;
using System.Security.Cryptography;

using Bridge;
using System.Runtime.Serialization;
using System.Net;
using System.Net.Cache;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Net.Sockets;
#pragma warning disable 436, 626, 1587

namespace IxdaRen.System.Net
{
	/// <summary>
	/// Serialization and the IWrapper pair are both implemented by forwarding or by reading and
	/// writing NativeRequest directly, and there is no other field. Two wrappers holding the same
	/// native object therefore act on the same request, and settings changed through one are seen
	/// through the other.
	/// </summary>
	public class WebRequest : MarshalByRefObject, ISerializable, IWrapper
	{
		/// <summary>
		/// The native request that every instance member forwards to. It starts null and is filled
		/// by an object initializer in Create or CreateDefault, or through IWrapper.SetWrappedObject. It
		/// must be set before any instance member is used.
		/// </summary>
		internal object NativeRequest;

		/// <summary>
		/// The getter uses index 362 and the setter index 363 of ReflectionCache.ff. Each settable
		/// property below follows the same pairing, with the setter at the index right after its
		/// getter.
		/// </summary>
		public AuthenticationLevel AuthenticationLevel
		{
			get
			{
				try
				{
					// An empty argument array is passed because the getter takes no parameters.
					// The result is cast to the enum, and a result that cannot be cast throws
					// InvalidCastException, which this TargetInvocationException catch does not
					// handle.
					return (AuthenticationLevel) ReflectionCache.ff[362].Invoke(NativeRequest, new object[0]);
				}
				catch(TargetInvocationException tie)
				{
					// Only the exception thrown by the invoked member is examined. The
					// TargetInvocationException wrapper itself is dropped and never reaches the
					// caller.
					Exception tie_ = tie.InnerException;
					// The test compares exact runtime types, so an exception whose type is a
					// subclass of ReflectionCache.a[8] fails this test and falls through to the
					// final throw.
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						// An Int32 read from the original exception through
						// ReflectionCache.ff[216] is the only value carried over into the new
						// SocketException's constructor.
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						// The new exception and the original are handed to
						// ExceptionExtensions.SetInnerException before the throw, so this must
						// happen before throw nse.
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					// This test is reached only when the socket test above missed. It also
					// compares exact types, so subclasses of ReflectionCache.a[26] are not
					// converted.
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						// The native response is wrapped the way GetResponse wraps one, so the
						// library's exception carries it.
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						// The status is read through ReflectionCache.ff[596] from the original
						// exception and cast to WebExceptionStatus. A value outside the named enum
						// members still casts without error.
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						// The original message is reused. The inner-exception argument is null in
						// this constructor call and is supplied on the next line through
						// SetInnerException instead.
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					// Unmatched exceptions reach the caller as the inner exception object itself,
					// so callers catch the native exception type rather than
					// TargetInvocationException.
					throw tie_;
				}
			}
			set
			{
				try
				{
					// The value is placed in a one-element argument array, which is the only
					// argument the native setter receives.
					ReflectionCache.ff[363].Invoke(NativeRequest, new object[] { value });
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					// The setter repeats the getter's translation unchanged, so a failing
					// assignment raises the same converted exception types as a failing read.
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
		}
		/// <summary>
		/// The getter uses index 364 and the setter index 365. The RequestCachePolicy object passes
		/// through by reference cast with no wrapper, unlike Headers.
		/// </summary>
		public virtual RequestCachePolicy CachePolicy
		{
			get
			{
				try
				{
					// A null result from the invoked member casts to null without error, so the
					// getter can return null.
					return (RequestCachePolicy) ReflectionCache.ff[364].Invoke(NativeRequest, new object[0]);
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
			set
			{
				try
				{
					ReflectionCache.ff[365].Invoke(NativeRequest, new object[] { value });
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
		}
		/// <summary>
		/// The getter uses index 366 and the setter index 367. The string is passed through
		/// unchanged in both directions, and null or empty values are not checked here.
		/// </summary>
		public virtual string ConnectionGroupName
		{
			get
			{
				try
				{
					return (string) ReflectionCache.ff[366].Invoke(NativeRequest, new object[0]);
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
			set
			{
				try
				{
					ReflectionCache.ff[367].Invoke(NativeRequest, new object[] { value });
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
		}
		/// <summary>
		/// The getter uses index 368 and the setter index 369. The getter unboxes the result to
		/// Int64, so the invoked member must return a boxed long.
		/// </summary>
		public virtual Int64 ContentLength
		{
			get
			{
				try
				{
					// Unboxing a null result to Int64 throws NullReferenceException, which is
					// outside the TargetInvocationException catch.
					return (Int64) ReflectionCache.ff[368].Invoke(NativeRequest, new object[0]);
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
			set
			{
				try
				{
					// No range check happens in this wrapper. For example, -1 is boxed and passed
					// to the native setter exactly as given.
					ReflectionCache.ff[369].Invoke(NativeRequest, new object[] { value });
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
		}
		/// <summary>
		/// The getter uses index 370 and the setter index 371. The value passes through as a plain
		/// string with no parsing or validation of the media type.
		/// </summary>
		public virtual string ContentType
		{
			get
			{
				try
				{
					return (string) ReflectionCache.ff[370].Invoke(NativeRequest, new object[0]);
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
			set
			{
				try
				{
					ReflectionCache.ff[371].Invoke(NativeRequest, new object[] { value });
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
		}
		/// <summary>
		/// The getter uses index 372 and the setter index 373. The ICredentials object moves by
		/// reference in both directions with no wrapper, and null passes through.
		/// </summary>
		public virtual ICredentials Credentials
		{
			get
			{
				try
				{
					return (ICredentials) ReflectionCache.ff[372].Invoke(NativeRequest, new object[0]);
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
			set
			{
				try
				{
					ReflectionCache.ff[373].Invoke(NativeRequest, new object[] { value });
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
		}
		/// <summary>
		/// Static, so there is no NativeRequest. The getter calls ReflectionCache.fv and the setter
		/// ReflectionCache.fw directly instead of invoking an indexed entry.
		/// </summary>
		public static RequestCachePolicy DefaultCachePolicy
		{
			get
			{
				try
				{
					return (RequestCachePolicy) ReflectionCache.fv();
				}
				catch(Exception e)
				{
					if(e.GetType() == ReflectionCache.a[8])
					{
						// The socket conversion here reads from the caught exception itself, since
						// there is no inner exception to unwrap.
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(e, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, e);
						throw nse;
					}
					if(e.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(e, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(e, null);
						WebException we = new WebException(e.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, e);
						throw we;
					}
					// A bare throw rethrows the caught exception with its original stack trace.
					// The instance members instead throw the unwrapped inner exception object.
					throw;
				}
			}
			set
			{
				try
				{
					// The value is passed straight to ReflectionCache.fw with no null check in
					// this wrapper.
					ReflectionCache.fw(value);
				}
				catch(Exception e)
				{
					if(e.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(e, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, e);
						throw nse;
					}
					if(e.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(e, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(e, null);
						WebException we = new WebException(e.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, e);
						throw we;
					}
					throw;
				}
			}
		}
		/// <summary>
		/// The getter uses index 376 and the setter index 377. Headers is the only property here
		/// that wraps its value in both directions.
		/// </summary>
		public virtual WebHeaderCollection Headers
		{
			get
			{
				try
				{
					// Each read builds a new WebHeaderCollection around the native result, so two
					// reads give two different wrapper objects. A null native result still yields
					// a non-null wrapper whose NativeCollection is null.
					return new WebHeaderCollection { NativeCollection = ReflectionCache.ff[376].Invoke(NativeRequest, new object[0]) };
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
			// The setter reverses the getter's wrapping: it passes the wrapper's NativeCollection
			// to index 377, not the WebHeaderCollection wrapper itself.
			set
			{
				try
				{
					// value.NativeCollection is read before the reflective call, so a null value throws
					// NullReferenceException here. That exception is outside the
					// TargetInvocationException catch and is not converted.
					ReflectionCache.ff[377].Invoke(NativeRequest, new object[] { value.NativeCollection });
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
		}
		/// <summary>
		/// global:: is required because inside namespace IxdaRen.System.Net the name System binds
		/// to IxdaRen.System first.
		/// </summary>
		public global::System.Security.Principal.TokenImpersonationLevel ImpersonationLevel
		{
			get
			{
				try
				{
					// The getter uses index 378 and the setter index 379. The cast uses the same
					// global:: qualified type as the property declaration.
					return (global::System.Security.Principal.TokenImpersonationLevel) ReflectionCache.ff[378].Invoke(NativeRequest, new object[0]);
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
			set
			{
				try
				{
					ReflectionCache.ff[379].Invoke(NativeRequest, new object[] { value });
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
		}
		/// <summary>
		/// The getter uses index 380 and the setter index 381. The method name is not checked here,
		/// so null, an empty string or any casing reaches the native setter unchanged.
		/// </summary>
		public virtual string Method
		{
			get
			{
				try
				{
					return (string) ReflectionCache.ff[380].Invoke(NativeRequest, new object[0]);
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
			set
			{
				try
				{
					ReflectionCache.ff[381].Invoke(NativeRequest, new object[] { value });
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
		}
		/// <summary>
		/// The getter uses index 382 and the setter index 383. The getter unboxes to Boolean, and a
		/// null result would throw outside the TargetInvocationException catch.
		/// </summary>
		public virtual bool PreAuthenticate
		{
			get
			{
				try
				{
					return (Boolean) ReflectionCache.ff[382].Invoke(NativeRequest, new object[0]);
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
			set
			{
				try
				{
					ReflectionCache.ff[383].Invoke(NativeRequest, new object[] { value });
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
		}
		/// <summary>
		/// The getter uses index 384 and the setter index 385. IWebProxy objects pass by reference
		/// with no wrapper, so a proxy set here is the same object the native request holds.
		/// </summary>
		public virtual IWebProxy Proxy
		{
			get
			{
				try
				{
					return (IWebProxy) ReflectionCache.ff[384].Invoke(NativeRequest, new object[0]);
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
			set
			{
				try
				{
					ReflectionCache.ff[385].Invoke(NativeRequest, new object[] { value });
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
		}
		/// <summary>
		/// Read-only in this wrapper: only getter index 386 is used, and the property has no
		/// setter.
		/// </summary>
		public virtual Uri RequestUri
		{
			get
			{
				try
				{
					return (Uri) ReflectionCache.ff[386].Invoke(NativeRequest, new object[0]);
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
		}
		/// <summary>
		/// The getter uses index 387 and the setter index 388. Here the getter index is odd, so the
		/// indexes follow a simple getter-then-setter sequence rather than any even/odd rule.
		/// </summary>
		public virtual Int32 Timeout
		{
			get
			{
				try
				{
					return (Int32) ReflectionCache.ff[387].Invoke(NativeRequest, new object[0]);
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
			set
			{
				try
				{
					// The Int32 is boxed and passed unchecked. Zero, negative values and
					// Int32.MaxValue all reach the native setter as given.
					ReflectionCache.ff[388].Invoke(NativeRequest, new object[] { value });
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
		}
		/// <summary>
		/// The getter uses index 389 and the setter index 390. The getter unboxes the result to
		/// Boolean.
		/// </summary>
		public virtual bool UseDefaultCredentials
		{
			get
			{
				try
				{
					return (Boolean) ReflectionCache.ff[389].Invoke(NativeRequest, new object[0]);
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
			set
			{
				try
				{
					ReflectionCache.ff[390].Invoke(NativeRequest, new object[] { value });
				}
				catch(TargetInvocationException tie)
				{
					Exception tie_ = tie.InnerException;
					if(tie_.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, tie_);
						throw nse;
					}
					if(tie_.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
						WebException we = new WebException(tie_.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, tie_);
						throw we;
					}
					throw tie_;
				}
			}
		}
		/// <summary>
		/// Static, like DefaultCachePolicy. The getter calls ReflectionCache.fx and the setter
		/// ReflectionCache.fy directly, with the same catch-all translation and a bare rethrow.
		/// </summary>
		public static IWebProxy DefaultWebProxy
		{
			get
			{
				try
				{
					return (IWebProxy) ReflectionCache.fx();
				}
				catch(Exception e)
				{
					if(e.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(e, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, e);
						throw nse;
					}
					if(e.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(e, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(e, null);
						WebException we = new WebException(e.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, e);
						throw we;
					}
					throw;
				}
			}
			set
			{
				try
				{
					ReflectionCache.fy(value);
				}
				catch(Exception e)
				{
					if(e.GetType() == ReflectionCache.a[8])
					{
						Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(e, null);
						IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
						ExceptionExtensions.SetInnerException(nse, e);
						throw nse;
					}
					if(e.GetType() == ReflectionCache.a[26])
					{
						WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(e, null) };
						WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(e, null);
						WebException we = new WebException(e.Message, null, wese, wes);
						ExceptionExtensions.SetInnerException(we, e);
						throw we;
					}
					throw;
				}
			}
		}

		/// <summary>
		/// Invokes index 393 and discards whatever Invoke returns. The call still goes through the
		/// full exception translation, so a failure during abort can surface as the converted
		/// SocketException or WebException.
		/// </summary>
		public virtual void Abort()
		{
			try
			{
				ReflectionCache.ff[393].Invoke(NativeRequest, new object[0]);
			}
			catch(TargetInvocationException tie)
			{
				Exception tie_ = tie.InnerException;
				if(tie_.GetType() == ReflectionCache.a[8])
				{
					Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
					IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
					ExceptionExtensions.SetInnerException(nse, tie_);
					throw nse;
				}
				if(tie_.GetType() == ReflectionCache.a[26])
				{
					WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
					WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
					WebException we = new WebException(tie_.Message, null, wese, wes);
					ExceptionExtensions.SetInnerException(we, tie_);
					throw we;
				}
				throw tie_;
			}
		}
		/// <summary>
		/// Passes callback and state to index 394 in that order and returns the native IAsyncResult
		/// unchanged. That result is meant for EndGetRequestStream on this same wrapper, which
		/// forwards it to index 399 on the same NativeRequest.
		/// </summary>
		public virtual IAsyncResult BeginGetRequestStream(AsyncCallback callback, object state)
		{
			try
			{
				return (IAsyncResult) ReflectionCache.ff[394].Invoke(NativeRequest, new object[] { callback, state });
			}
			catch(TargetInvocationException tie)
			{
				Exception tie_ = tie.InnerException;
				if(tie_.GetType() == ReflectionCache.a[8])
				{
					Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
					IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
					ExceptionExtensions.SetInnerException(nse, tie_);
					throw nse;
				}
				if(tie_.GetType() == ReflectionCache.a[26])
				{
					WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
					WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
					WebException we = new WebException(tie_.Message, null, wese, wes);
					ExceptionExtensions.SetInnerException(we, tie_);
					throw we;
				}
				throw tie_;
			}
		}
		/// <summary>
		/// Passes callback and state to index 395 and returns the native IAsyncResult unchanged.
		/// The callback receives that native result, which then goes to EndGetResponse for
		/// wrapping.
		/// </summary>
		public virtual IAsyncResult BeginGetResponse(AsyncCallback callback, object state)
		{
			try
			{
				return (IAsyncResult) ReflectionCache.ff[395].Invoke(NativeRequest, new object[] { callback, state });
			}
			catch(TargetInvocationException tie)
			{
				Exception tie_ = tie.InnerException;
				if(tie_.GetType() == ReflectionCache.a[8])
				{
					Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
					IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
					ExceptionExtensions.SetInnerException(nse, tie_);
					throw nse;
				}
				if(tie_.GetType() == ReflectionCache.a[26])
				{
					WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
					WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
					WebException we = new WebException(tie_.Message, null, wese, wes);
					ExceptionExtensions.SetInnerException(we, tie_);
					throw we;
				}
				throw tie_;
			}
		}
		/// <summary>
		/// Static factory that invokes index 396 with the URI string. The result is the only source
		/// of NativeRequest for the wrapper it returns.
		/// </summary>
		public static WebRequest Create(string requestUriString)
		{
			try
			{
				// The target is null because no native request exists yet. Any failure inside the
				// invoked member arrives as a TargetInvocationException and is translated below.
				object ret = ReflectionCache.ff[396].Invoke(null, new object[] { requestUriString });
				// The choice of wrapper uses exact type equality with ReflectionCache.a[21]. A
				// result of exactly that type gets HttpWebRequest; any other type, including a
				// subclass, gets a plain WebRequest.
				if(ret.GetType() == ReflectionCache.a[21])
				{
					// The HttpWebRequest wrapper is returned through the WebRequest return type,
					// so callers must cast the result to reach HttpWebRequest members.
					return new HttpWebRequest() { NativeRequest = ret };
				}
				return new WebRequest() { NativeRequest = ret };
			}
			catch(TargetInvocationException tie)
			{
				Exception tie_ = tie.InnerException;
				if(tie_.GetType() == ReflectionCache.a[8])
				{
					Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
					IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
					ExceptionExtensions.SetInnerException(nse, tie_);
					throw nse;
				}
				if(tie_.GetType() == ReflectionCache.a[26])
				{
					WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
					WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
					WebException we = new WebException(tie_.Message, null, wese, wes);
					ExceptionExtensions.SetInnerException(we, tie_);
					throw we;
				}
				throw tie_;
			}
		}
		/// <summary>
		/// Same flow as the string overload, but invokes index 397 with the Uri. The wrapper type
		/// is chosen by the same exact-type test against ReflectionCache.a[21].
		/// </summary>
		public static WebRequest Create(Uri requestUri)
		{
			try
			{
				object ret = ReflectionCache.ff[397].Invoke(null, new object[] { requestUri });
				if(ret.GetType() == ReflectionCache.a[21])
				{
					return new HttpWebRequest() { NativeRequest = ret };
				}
				return new WebRequest() { NativeRequest = ret };
			}
			catch(TargetInvocationException tie)
			{
				Exception tie_ = tie.InnerException;
				if(tie_.GetType() == ReflectionCache.a[8])
				{
					Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
					IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
					ExceptionExtensions.SetInnerException(nse, tie_);
					throw nse;
				}
				if(tie_.GetType() == ReflectionCache.a[26])
				{
					WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
					WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
					WebException we = new WebException(tie_.Message, null, wese, wes);
					ExceptionExtensions.SetInnerException(we, tie_);
					throw we;
				}
				throw tie_;
			}
		}
		/// <summary>
		/// Invokes index 398 with the Uri and wraps the result by the same exact-type rule as
		/// Create. Only the index of the invoked entry differs from Create(Uri).
		/// </summary>
		public static WebRequest CreateDefault(Uri requestUri)
		{
			try
			{
				object ret = ReflectionCache.ff[398].Invoke(null, new object[] { requestUri });
				if(ret.GetType() == ReflectionCache.a[21])
				{
					return new HttpWebRequest() { NativeRequest = ret };
				}
				return new WebRequest() { NativeRequest = ret };
			}
			catch(TargetInvocationException tie)
			{
				Exception tie_ = tie.InnerException;
				if(tie_.GetType() == ReflectionCache.a[8])
				{
					Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
					IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
					ExceptionExtensions.SetInnerException(nse, tie_);
					throw nse;
				}
				if(tie_.GetType() == ReflectionCache.a[26])
				{
					WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
					WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
					WebException we = new WebException(tie_.Message, null, wese, wes);
					ExceptionExtensions.SetInnerException(we, tie_);
					throw we;
				}
				throw tie_;
			}
		}
		/// <summary>
		/// Forwards the IAsyncResult to index 399 and returns the native Stream by cast with no
		/// wrapper. Writes therefore go straight to the stream the native request supplied.
		/// </summary>
		public virtual Stream EndGetRequestStream(IAsyncResult asyncResult)
		{
			try
			{
				return (Stream) ReflectionCache.ff[399].Invoke(NativeRequest, new object[] { asyncResult });
			}
			catch(TargetInvocationException tie)
			{
				Exception tie_ = tie.InnerException;
				if(tie_.GetType() == ReflectionCache.a[8])
				{
					Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
					IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
					ExceptionExtensions.SetInnerException(nse, tie_);
					throw nse;
				}
				if(tie_.GetType() == ReflectionCache.a[26])
				{
					WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
					WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
					WebException we = new WebException(tie_.Message, null, wese, wes);
					ExceptionExtensions.SetInnerException(we, tie_);
					throw we;
				}
				throw tie_;
			}
		}
		/// <summary>
		/// Forwards the IAsyncResult to index 400. The response is wrapped by the same exact-type
		/// rule as GetResponse, so both paths hand callers the same wrapper kinds.
		/// </summary>
		public virtual WebResponse EndGetResponse(IAsyncResult asyncResult)
		{
			try
			{
				object ret = ReflectionCache.ff[400].Invoke(NativeRequest, new object[] { asyncResult });
				// The test is exact type equality with ReflectionCache.a[20]. A subclass of that
				// type is wrapped as a plain WebResponse.
				if(ret.GetType() == ReflectionCache.a[20])
				{
					return new HttpWebResponse() { wrappedResponse = ret };
				}
				return new WebResponse() { wrappedResponse = ret };
			}
			catch(TargetInvocationException tie)
			{
				Exception tie_ = tie.InnerException;
				if(tie_.GetType() == ReflectionCache.a[8])
				{
					Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
					IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
					ExceptionExtensions.SetInnerException(nse, tie_);
					throw nse;
				}
				if(tie_.GetType() == ReflectionCache.a[26])
				{
					WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
					WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
					WebException we = new WebException(tie_.Message, null, wese, wes);
					ExceptionExtensions.SetInnerException(we, tie_);
					throw we;
				}
				throw tie_;
			}
		}
		/// <summary>
		/// Invokes index 401 and returns the native Stream unwrapped. Errors while obtaining it
		/// pass through the same translation as every other member.
		/// </summary>
		public virtual Stream GetRequestStream()
		{
			try
			{
				return (Stream) ReflectionCache.ff[401].Invoke(NativeRequest, new object[0]);
			}
			catch(TargetInvocationException tie)
			{
				Exception tie_ = tie.InnerException;
				if(tie_.GetType() == ReflectionCache.a[8])
				{
					Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
					IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
					ExceptionExtensions.SetInnerException(nse, tie_);
					throw nse;
				}
				if(tie_.GetType() == ReflectionCache.a[26])
				{
					WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
					WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
					WebException we = new WebException(tie_.Message, null, wese, wes);
					ExceptionExtensions.SetInnerException(we, tie_);
					throw we;
				}
				throw tie_;
			}
		}
		/// <summary>
		/// Invokes index 402 synchronously. The native response is stored in the wrapper's
		/// wrappedResponse field, the same field the WebException branch fills from the exception.
		/// </summary>
		public virtual WebResponse GetResponse()
		{
			try
			{
				object ret = ReflectionCache.ff[402].Invoke(NativeRequest, new object[0]);
				// An exact match with ReflectionCache.a[20] yields HttpWebResponse; any other
				// runtime type yields WebResponse. For example, a result whose type is derived
				// from a[20] yields a WebResponse.
				if(ret.GetType() == ReflectionCache.a[20])
				{
					return new HttpWebResponse() { wrappedResponse = ret };
				}
				return new WebResponse() { wrappedResponse = ret };
			}
			catch(TargetInvocationException tie)
			{
				Exception tie_ = tie.InnerException;
				if(tie_.GetType() == ReflectionCache.a[8])
				{
					Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
					IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
					ExceptionExtensions.SetInnerException(nse, tie_);
					throw nse;
				}
				if(tie_.GetType() == ReflectionCache.a[26])
				{
					WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
					WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
					WebException we = new WebException(tie_.Message, null, wese, wes);
					ExceptionExtensions.SetInnerException(we, tie_);
					throw we;
				}
				throw tie_;
			}
		}
		/// <summary>
		/// Static: calls ReflectionCache.fz directly and casts the result to IWebProxy. Exceptions
		/// are tested as thrown, with no unwrapping step.
		/// </summary>
		public static IWebProxy GetSystemWebProxy()
		{
			try
			{
				return (IWebProxy) ReflectionCache.fz();
			}
			catch(Exception e)
			{
				if(e.GetType() == ReflectionCache.a[8])
				{
					Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(e, null);
					IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
					ExceptionExtensions.SetInnerException(nse, e);
					throw nse;
				}
				if(e.GetType() == ReflectionCache.a[26])
				{
					WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(e, null) };
					WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(e, null);
					WebException we = new WebException(e.Message, null, wese, wes);
					ExceptionExtensions.SetInnerException(we, e);
					throw we;
				}
				throw;
			}
		}
		/// <summary>
		/// Forwards the SerializationInfo and StreamingContext to index 404 on NativeRequest. The
		/// serialized data is only what the native object writes; this wrapper adds no entries of
		/// its own.
		/// </summary>
		protected virtual void GetObjectData(SerializationInfo serializationInfo, StreamingContext streamingContext)
		{
			try
			{
				ReflectionCache.ff[404].Invoke(NativeRequest, new object[] { serializationInfo, streamingContext });
			}
			catch(TargetInvocationException tie)
			{
				Exception tie_ = tie.InnerException;
				if(tie_.GetType() == ReflectionCache.a[8])
				{
					Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(tie_, null);
					IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
					ExceptionExtensions.SetInnerException(nse, tie_);
					throw nse;
				}
				if(tie_.GetType() == ReflectionCache.a[26])
				{
					WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(tie_, null) };
					WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(tie_, null);
					WebException we = new WebException(tie_.Message, null, wese, wes);
					ExceptionExtensions.SetInnerException(we, tie_);
					throw we;
				}
				throw tie_;
			}
		}
		/// <summary>
		/// Static: passes prefix and creator to ReflectionCache.ga and unboxes the result to
		/// Boolean. A non-Boolean or null result would throw outside the translation for the two
		/// converted exception types.
		/// </summary>
		public static bool RegisterPrefix(string prefix, IWebRequestCreate creator)
		{
			try
			{
				return (Boolean) ReflectionCache.ga(prefix, creator);
			}
			catch(Exception e)
			{
				if(e.GetType() == ReflectionCache.a[8])
				{
					Int32 sex = (Int32) ReflectionCache.ff[216].Invoke(e, null);
					IxdaRen.System.Net.Sockets.SocketException nse = new IxdaRen.System.Net.Sockets.SocketException(sex);
					ExceptionExtensions.SetInnerException(nse, e);
					throw nse;
				}
				if(e.GetType() == ReflectionCache.a[26])
				{
					WebResponse wes = new WebResponse() { wrappedResponse = ReflectionCache.ff[595].Invoke(e, null) };
					WebExceptionStatus wese = (WebExceptionStatus) ReflectionCache.ff[596].Invoke(e, null);
					WebException we = new WebException(e.Message, null, wese, wes);
					ExceptionExtensions.SetInnerException(we, e);
					throw we;
				}
				throw;
			}
		}
		/// <summary>
		/// Internal, so code outside this assembly can neither construct nor derive from
		/// WebRequest. Instances come from the factories or from assembly code that sets
		/// NativeRequest.
		/// </summary>
		internal WebRequest()
		{
		}
		/// <summary>
		/// Routes the interface call to the protected virtual GetObjectData, so an override in a
		/// subclass is used for ISerializable callers as well.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo serializationInfo, StreamingContext streamingContext)
		{
			this.GetObjectData(serializationInfo, streamingContext);
		}
		/// <summary>
		/// Replaces NativeRequest with no type or null check. Every later member call invokes its
		/// entry on obj, and the previous native object is no longer referenced by this wrapper.
		/// </summary>
		void IWrapper.SetWrappedObject(object obj)
		{
			this.NativeRequest = obj;
		}
		/// <summary>
		/// Returns the current NativeRequest, which is null until an initializer or
		/// SetWrappedObject has assigned it.
		/// </summary>
		object IWrapper.GetWrappedObject()
		{
			return this.NativeRequest;
		}
	}
}
