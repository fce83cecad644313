/*
 * Builds a table of framework networking types and methods, found once by reflection when the
 * class is first used, plus typed delegates for a few static methods. The static constructor fills
 * fixed slots of three arrays, grouping lookups by declaring type in a reused local. M does each
 * exact-signature lookup, and Collection fills nine consecutive slots for one address collection
 * type. D turns a found static method into a delegate, and it runs only after all slots are set.
 * Callers read the slots by the same fixed index numbers, so any slot that is moved must also
 * change at every call site.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;

namespace Bridge {
	/// <summary>
	/// The framework types, enum types and members that the wrappers reach by index, looked up once.
	/// Each index is the one its call sites use. A member the running framework does not have stays
	/// null, so only the wrapper member that needs it fails. The short names some files use (a, ff,
	/// B, fv to ga) are the same arrays and delegates as the full names.
	/// </summary>
	internal static class ReflectionCache {
		/// <summary>
		/// Forty slots, of which the constructor fills only twenty-one between 4 and 39; slots 0 to
		/// 3 and every other gap stay null.
		/// </summary>
		internal static readonly Type[] Types = new Type[40];
		/// <summary>
		/// Only slots 0, 17 and 20 are filled; all others stay null.
		/// </summary>
		internal static readonly Type[] EnumTypes = new Type[21];
		/// <summary>
		/// Indices run 0 to 715, and the last UnicastIPAddressInformation lookup writes 715, so any
		/// new slot past it needs a larger array.
		/// </summary>
		internal static readonly MethodInfo[] Methods = new MethodInfo[716];
		/// <summary>
		/// Field initializers run in textual order before the static constructor body, so these
		/// aliases must stay below the fields they copy; placed above them, they would stay null.
		/// They refer to the same array objects, so every slot the constructor fills shows through
		/// both names.
		/// </summary>
		internal static readonly Type[] a = Types;
		internal static readonly Type[] B = EnumTypes;
		internal static readonly MethodInfo[] ff = Methods;

		/// <summary>
		/// Each delegate is null when its method was not found, so callers must check before
		/// invoking it. All of them wrap static framework methods, so none has a target object.
		/// </summary>
		internal static readonly Func<string, AsyncCallback, object, IAsyncResult> DnsBeginGetHostByName;
		internal static readonly Func<string, AsyncCallback, object, IAsyncResult> DnsBeginResolve;
		internal static readonly Func<string, AsyncCallback, object, IAsyncResult> DnsBeginGetHostAddresses;
		internal static readonly Func<string, AsyncCallback, object, IAsyncResult> DnsBeginGetHostEntry;
		internal static readonly Func<string> DnsGetHostName;
		internal static readonly Func<RequestCachePolicy> WebRequestGetDefaultCachePolicy;
		internal static readonly Action<RequestCachePolicy> WebRequestSetDefaultCachePolicy;
		internal static readonly Func<IWebProxy> WebRequestGetDefaultWebProxy;
		internal static readonly Action<IWebProxy> WebRequestSetDefaultWebProxy;
		internal static readonly Func<IWebProxy> WebRequestGetSystemWebProxy;
		internal static readonly Func<string, IWebRequestCreate, bool> WebRequestRegisterPrefix;
		internal static readonly Func<RequestCachePolicy> GetDefaultCachePolicy;
		internal static readonly Action<RequestCachePolicy> SetDefaultCachePolicy;
		internal static readonly Func<int> GetDefaultMaximumErrorResponseLength;
		internal static readonly Action<int> SetDefaultMaximumErrorResponseLength;
		internal static readonly Func<int> GetDefaultMaximumResponseHeadersLength;
		internal static readonly Action<int> SetDefaultMaximumResponseHeadersLength;
		/// <summary>
		/// Set in the same chained statements as their long-named twins, so each pair holds one and
		/// the same delegate instance.
		/// </summary>
		internal static readonly Func<RequestCachePolicy> fv;
		internal static readonly Action<RequestCachePolicy> fw;
		internal static readonly Func<IWebProxy> fx;
		internal static readonly Action<IWebProxy> fy;
		internal static readonly Func<IWebProxy> fz;
		internal static readonly Func<string, IWebRequestCreate, bool> ga;

		/// <summary>
		/// Order matters: D reads Methods, so every slot must be filled before the delegate lines
		/// at the end. If anything here throws, for example CreateDelegate rejecting a signature,
		/// the type fails to initialize and every later access throws TypeInitializationException.
		/// </summary>
		static ReflectionCache() {
			Types[4] = typeof(System.Net.Sockets.NetworkStream);
			Types[5] = typeof(SendPacketsElement);
			Types[6] = typeof(System.Net.Sockets.SocketAsyncEventArgs);
			Types[7] = typeof(System.Net.Sockets.LingerOption);
			Types[8] = typeof(System.Net.Sockets.SocketException);
			Types[11] = typeof(System.Net.Sockets.TcpClient);
			Types[12] = typeof(System.Net.Sockets.UdpClient);
			Types[14] = typeof(System.Net.IPEndPoint);
			Types[15] = typeof(System.Net.IPHostEntry);
			Types[16] = typeof(System.Net.IPAddress);
			Types[19] = typeof(System.Net.WebHeaderCollection);
			Types[20] = typeof(System.Net.HttpWebResponse);
			Types[21] = typeof(System.Net.HttpWebRequest);
			Types[22] = typeof(System.Net.SocketAddress);
			Types[26] = typeof(System.Net.WebException);
			Types[28] = typeof(PhysicalAddress);
			Types[33] = typeof(MulticastIPAddressInformation);
			Types[34] = typeof(MulticastIPAddressInformationCollection);
			Types[35] = typeof(GatewayIPAddressInformation);
			Types[38] = typeof(IPAddressInformation);
			Types[39] = typeof(UnicastIPAddressInformation);
			EnumTypes[0] = typeof(System.Net.Sockets.AddressFamily);
			EnumTypes[17] = typeof(System.Net.DecompressionMethods);
			EnumTypes[20] = typeof(System.Net.WebExceptionStatus);

			// IPPacketInformation is a struct; its == and != are found by their compiled names
			// op_Equality and op_Inequality, with both operands of the struct type.
			Type t = typeof(IPPacketInformation);
			Methods[4] = M(t, "get_Address");
			Methods[5] = M(t, "get_Interface");
			Methods[8] = M(t, "op_Equality", t, t);
			Methods[9] = M(t, "op_Inequality", t, t);

			t = typeof(System.Net.Sockets.NetworkStream);
			// Properties are reached through their accessor methods get_X and set_X, and each
			// setter takes the property's type as its only parameter.
			Methods[20] = M(t, "get_CanRead");
			Methods[21] = M(t, "get_CanSeek");
			Methods[22] = M(t, "get_CanTimeout");
			Methods[23] = M(t, "get_CanWrite");
			Methods[24] = M(t, "get_DataAvailable");
			Methods[25] = M(t, "get_Length");
			Methods[26] = M(t, "get_Position");
			Methods[27] = M(t, "set_Position", typeof(long));
			Methods[28] = M(t, "get_Readable");
			Methods[29] = M(t, "set_Readable", typeof(bool));
			Methods[30] = M(t, "get_ReadTimeout");
			Methods[31] = M(t, "set_ReadTimeout", typeof(int));
			Methods[32] = M(t, "get_Socket");
			Methods[33] = M(t, "get_Writeable");
			Methods[34] = M(t, "set_Writeable", typeof(bool));
			Methods[35] = M(t, "get_WriteTimeout");
			Methods[36] = M(t, "set_WriteTimeout", typeof(int));
			Methods[37] = M(t, "BeginRead", typeof(byte[]), typeof(int), typeof(int), typeof(AsyncCallback), typeof(object));
			Methods[38] = M(t, "BeginWrite", typeof(byte[]), typeof(int), typeof(int), typeof(AsyncCallback), typeof(object));
			// This slot holds Close(int), while slot 52 holds TcpClient's parameterless Close.
			// Because M matches the exact parameter list, an empty list matches only a
			// parameterless overload.
			Methods[39] = M(t, "Close", typeof(int));
			Methods[40] = M(t, "EndRead", typeof(IAsyncResult));
			Methods[41] = M(t, "EndWrite", typeof(IAsyncResult));
			Methods[42] = M(t, "Flush");
			Methods[43] = M(t, "Read", typeof(byte[]), typeof(int), typeof(int));
			Methods[44] = M(t, "Seek", typeof(long), typeof(SeekOrigin));
			Methods[45] = M(t, "SetLength", typeof(long));
			Methods[46] = M(t, "Write", typeof(byte[]), typeof(int), typeof(int));

			t = typeof(SendPacketsElement);
			Methods[47] = M(t, "get_Buffer");
			Methods[48] = M(t, "get_Count");
			Methods[49] = M(t, "get_EndOfPacket");
			Methods[50] = M(t, "get_FilePath");
			Methods[51] = M(t, "get_Offset");

			t = typeof(System.Net.Sockets.TcpClient);
			Methods[52] = M(t, "Close");
			Methods[53] = M(t, "GetStream");

			// The portable code (the socket error number) is what SocketException(int) takes back;
			// ErrorCode is the platform's own number, which differs from it outside Windows.
			t = typeof(System.Net.Sockets.SocketException);
			Methods[216] = M(t, "get_SocketErrorCode");
			Methods[217] = M(t, "get_ErrorCode");
			Methods[218] = M(t, "get_Message");

			t = typeof(System.Net.Sockets.UdpClient);
			// ip and ep stay in scope for the rest of the constructor and are reused by the
			// endpoint, Dns, IPAddress and collection lookups.
			Type ip = typeof(System.Net.IPAddress), ep = typeof(System.Net.IPEndPoint);
			Methods[269] = M(t, "Close");
			Methods[270] = M(t, "Connect", ep);
			Methods[271] = M(t, "Connect", ip, typeof(int));
			Methods[272] = M(t, "Connect", typeof(string), typeof(int));
			Methods[273] = M(t, "DropMulticastGroup", ip);
			Methods[274] = M(t, "DropMulticastGroup", ip, typeof(int));
			Methods[275] = M(t, "JoinMulticastGroup", ip);
			// Overloads with the same parameters in a different order, (int, IPAddress) here and
			// (IPAddress, int) next, are distinct matches and get separate slots.
			Methods[276] = M(t, "JoinMulticastGroup", typeof(int), ip);
			Methods[277] = M(t, "JoinMulticastGroup", ip, typeof(int));
			Methods[278] = M(t, "JoinMulticastGroup", ip, ip);
			// Receive takes the endpoint by reference, so MakeByRefType is needed; a plain
			// IPEndPoint type would match nothing and leave the slot null. EndReceive at 288
			// follows the same rule.
			Methods[279] = M(t, "Receive", ep.MakeByRefType());
			Methods[280] = M(t, "Send", typeof(byte[]), typeof(int));
			Methods[281] = M(t, "Send", typeof(byte[]), typeof(int), ep);
			Methods[282] = M(t, "Send", typeof(byte[]), typeof(int), typeof(string), typeof(int));
			Methods[283] = M(t, "BeginSend", typeof(byte[]), typeof(int), typeof(AsyncCallback), typeof(object));
			Methods[284] = M(t, "BeginSend", typeof(byte[]), typeof(int), ep, typeof(AsyncCallback), typeof(object));
			Methods[285] = M(t, "BeginSend", typeof(byte[]), typeof(int), typeof(string), typeof(int), typeof(AsyncCallback), typeof(object));
			Methods[286] = M(t, "EndSend", typeof(IAsyncResult));
			Methods[287] = M(t, "BeginReceive", typeof(AsyncCallback), typeof(object));
			Methods[288] = M(t, "EndReceive", typeof(IAsyncResult), ep.MakeByRefType());
			Methods[289] = M(t, "get_Active");
			Methods[290] = M(t, "set_Active", typeof(bool));
			Methods[291] = M(t, "get_Client");
			Methods[292] = M(t, "set_Client", typeof(System.Net.Sockets.Socket));
			Methods[293] = M(t, "get_Available");
			Methods[294] = M(t, "get_DontFragment");
			Methods[295] = M(t, "set_DontFragment", typeof(bool));
			Methods[296] = M(t, "get_EnableBroadcast");
			Methods[297] = M(t, "set_EnableBroadcast", typeof(bool));
			Methods[298] = M(t, "get_ExclusiveAddressUse");
			Methods[299] = M(t, "set_ExclusiveAddressUse", typeof(bool));
			Methods[300] = M(t, "get_MulticastLoopback");
			Methods[301] = M(t, "set_MulticastLoopback", typeof(bool));
			Methods[302] = M(t, "get_Ttl");
			Methods[303] = M(t, "set_Ttl", typeof(short));
			Methods[304] = M(t, "Dispose", typeof(bool));

			// Slots 305 to 307 come from the EndPoint base type, and 308 to 314 come from
			// IPEndPoint through ep, so those resolve to IPEndPoint's own override where it has
			// one.
			t = typeof(System.Net.EndPoint);
			// sa is reused for both Create lookups and for the SocketAddress slots 522 to 525.
			Type sa = typeof(System.Net.SocketAddress);
			Methods[305] = M(t, "get_AddressFamily");
			Methods[306] = M(t, "Create", sa);
			Methods[307] = M(t, "Serialize");
			Methods[308] = M(ep, "get_Address");
			Methods[309] = M(ep, "set_Address", ip);
			Methods[310] = M(ep, "get_AddressFamily");
			Methods[311] = M(ep, "get_Port");
			Methods[312] = M(ep, "set_Port", typeof(int));
			Methods[313] = M(ep, "Create", sa);
			Methods[314] = M(ep, "Serialize");

			t = typeof(System.Net.IPHostEntry);
			Methods[318] = M(t, "get_AddressList");
			Methods[319] = M(t, "set_AddressList", typeof(System.Net.IPAddress[]));
			Methods[320] = M(t, "get_Aliases");
			Methods[321] = M(t, "set_Aliases", typeof(string[]));
			Methods[322] = M(t, "get_HostName");
			Methods[323] = M(t, "set_HostName", typeof(string));

			t = typeof(Dns);
			// One array serves all four by-name Begin lookups, passed as the whole params array.
			// Its shape matches the Func<string, AsyncCallback, object, IAsyncResult> delegates
			// that D builds from slots 345 to 348.
			Type[] beginByName = { typeof(string), typeof(AsyncCallback), typeof(object) };
			Methods[345] = M(t, "BeginGetHostByName", beginByName);
			Methods[346] = M(t, "BeginResolve", beginByName);
			Methods[347] = M(t, "BeginGetHostAddresses", beginByName);
			Methods[348] = M(t, "BeginGetHostEntry", beginByName);
			// The same method name with an IPAddress instead of a string gets its own slot; the
			// DnsBeginGetHostEntry delegate wraps only the string overload at 348.
			Methods[349] = M(t, "BeginGetHostEntry", ip, typeof(AsyncCallback), typeof(object));
			Methods[350] = M(t, "EndGetHostByName", typeof(IAsyncResult));
			Methods[351] = M(t, "EndResolve", typeof(IAsyncResult));
			Methods[352] = M(t, "EndGetHostAddresses", typeof(IAsyncResult));
			Methods[353] = M(t, "EndGetHostEntry", typeof(IAsyncResult));
			Methods[354] = M(t, "GetHostByAddress", ip);
			Methods[355] = M(t, "GetHostByAddress", typeof(string));
			Methods[356] = M(t, "GetHostEntry", typeof(string));
			Methods[357] = M(t, "GetHostEntry", ip);
			Methods[358] = M(t, "GetHostAddresses", typeof(string));
			Methods[359] = M(t, "GetHostByName", typeof(string));
			Methods[360] = M(t, "GetHostName");
			Methods[361] = M(t, "Resolve", typeof(string));

			t = typeof(System.Net.WebRequest);
			Methods[362] = M(t, "get_AuthenticationLevel");
			Methods[363] = M(t, "set_AuthenticationLevel", typeof(AuthenticationLevel));
			Methods[364] = M(t, "get_CachePolicy");
			Methods[365] = M(t, "set_CachePolicy", typeof(RequestCachePolicy));
			Methods[366] = M(t, "get_ConnectionGroupName");
			Methods[367] = M(t, "set_ConnectionGroupName", typeof(string));
			Methods[368] = M(t, "get_ContentLength");
			Methods[369] = M(t, "set_ContentLength", typeof(long));
			Methods[370] = M(t, "get_ContentType");
			Methods[371] = M(t, "set_ContentType", typeof(string));
			Methods[372] = M(t, "get_Credentials");
			Methods[373] = M(t, "set_Credentials", typeof(ICredentials));
			// DefaultCachePolicy (374/375), DefaultWebProxy (391/392), GetSystemWebProxy (403) and
			// RegisterPrefix (405) are the static WebRequest members that D wraps at the end, so
			// these indices must match those D calls.
			Methods[374] = M(t, "get_DefaultCachePolicy");
			Methods[375] = M(t, "set_DefaultCachePolicy", typeof(RequestCachePolicy));
			Methods[376] = M(t, "get_Headers");
			Methods[377] = M(t, "set_Headers", typeof(System.Net.WebHeaderCollection));
			Methods[378] = M(t, "get_ImpersonationLevel");
			Methods[379] = M(t, "set_ImpersonationLevel", typeof(TokenImpersonationLevel));
			Methods[380] = M(t, "get_Method");
			Methods[381] = M(t, "set_Method", typeof(string));
			Methods[382] = M(t, "get_PreAuthenticate");
			Methods[383] = M(t, "set_PreAuthenticate", typeof(bool));
			Methods[384] = M(t, "get_Proxy");
			Methods[385] = M(t, "set_Proxy", typeof(IWebProxy));
			Methods[386] = M(t, "get_RequestUri");
			Methods[387] = M(t, "get_Timeout");
			Methods[388] = M(t, "set_Timeout", typeof(int));
			Methods[389] = M(t, "get_UseDefaultCredentials");
			Methods[390] = M(t, "set_UseDefaultCredentials", typeof(bool));
			Methods[391] = M(t, "get_DefaultWebProxy");
			Methods[392] = M(t, "set_DefaultWebProxy", typeof(IWebProxy));
			Methods[393] = M(t, "Abort");
			Methods[394] = M(t, "BeginGetRequestStream", typeof(AsyncCallback), typeof(object));
			Methods[395] = M(t, "BeginGetResponse", typeof(AsyncCallback), typeof(object));
			Methods[396] = M(t, "Create", typeof(string));
			Methods[397] = M(t, "Create", typeof(Uri));
			Methods[398] = M(t, "CreateDefault", typeof(Uri));
			Methods[399] = M(t, "EndGetRequestStream", typeof(IAsyncResult));
			Methods[400] = M(t, "EndGetResponse", typeof(IAsyncResult));
			Methods[401] = M(t, "GetRequestStream");
			Methods[402] = M(t, "GetResponse");
			Methods[403] = M(t, "GetSystemWebProxy");
			// M includes non-public members, so protected or internal members such as this one can
			// also fill a slot.
			Methods[404] = M(t, "GetObjectData", typeof(SerializationInfo), typeof(StreamingContext));
			Methods[405] = M(t, "RegisterPrefix", typeof(string), typeof(IWebRequestCreate));

			t = typeof(System.Net.WebResponse);
			Methods[406] = M(t, "get_ContentLength");
			Methods[407] = M(t, "set_ContentLength", typeof(long));
			Methods[408] = M(t, "get_ContentType");
			Methods[409] = M(t, "set_ContentType", typeof(string));
			Methods[410] = M(t, "get_Headers");
			Methods[411] = M(t, "get_IsFromCache");
			Methods[412] = M(t, "get_IsMutuallyAuthenticated");
			Methods[413] = M(t, "get_ResponseUri");
			Methods[414] = M(t, "Close");
			Methods[415] = M(t, "GetResponseStream");
			Methods[416] = M(t, "GetObjectData", typeof(SerializationInfo), typeof(StreamingContext));

			t = typeof(System.Net.HttpWebResponse);
			Methods[430] = M(t, "get_StatusCode");
			Methods[431] = M(t, "get_StatusDescription");
			Methods[433] = M(t, "GetResponseHeader", typeof(string));

			// Slots 514 to 521 repeat WebRequest's request methods, looked up on the derived type,
			// so they hold HttpWebRequest's own override where it declares one.
			t = typeof(System.Net.HttpWebRequest);
			Methods[436] = M(t, "get_Accept");
			Methods[437] = M(t, "set_Accept", typeof(string));
			Methods[438] = M(t, "get_Address");
			Methods[439] = M(t, "get_AllowAutoRedirect");
			Methods[440] = M(t, "set_AllowAutoRedirect", typeof(bool));
			Methods[441] = M(t, "get_AllowWriteStreamBuffering");
			Methods[442] = M(t, "set_AllowWriteStreamBuffering", typeof(bool));
			Methods[443] = M(t, "get_AutomaticDecompression");
			Methods[444] = M(t, "set_AutomaticDecompression", typeof(System.Net.DecompressionMethods));
			Methods[445] = M(t, "get_ClientCertificates");
			Methods[446] = M(t, "set_ClientCertificates", typeof(X509CertificateCollection));
			Methods[447] = M(t, "get_Connection");
			Methods[448] = M(t, "set_Connection", typeof(string));
			Methods[449] = M(t, "get_ConnectionGroupName");
			Methods[450] = M(t, "set_ConnectionGroupName", typeof(string));
			Methods[451] = M(t, "get_ContentLength");
			Methods[452] = M(t, "set_ContentLength", typeof(long));
			Methods[453] = M(t, "get_ContentType");
			Methods[454] = M(t, "set_ContentType", typeof(string));
			Methods[455] = M(t, "get_ContinueDelegate");
			Methods[456] = M(t, "set_ContinueDelegate", typeof(HttpContinueDelegate));
			Methods[457] = M(t, "get_CookieContainer");
			Methods[458] = M(t, "set_CookieContainer", typeof(CookieContainer));
			Methods[459] = M(t, "get_Credentials");
			Methods[460] = M(t, "set_Credentials", typeof(ICredentials));
			// Static lookups do not search base classes without FlattenHierarchy, so the static
			// slots on this type (461 to 464, 478 and 479) are filled only if HttpWebRequest
			// declares those members itself.
			Methods[461] = M(t, "get_DefaultCachePolicy");
			Methods[462] = M(t, "set_DefaultCachePolicy", typeof(RequestCachePolicy));
			Methods[463] = M(t, "get_DefaultMaximumErrorResponseLength");
			Methods[464] = M(t, "set_DefaultMaximumErrorResponseLength", typeof(int));
			Methods[465] = M(t, "get_Expect");
			Methods[466] = M(t, "set_Expect", typeof(string));
			Methods[467] = M(t, "get_HaveResponse");
			Methods[468] = M(t, "get_Headers");
			Methods[469] = M(t, "set_Headers", typeof(System.Net.WebHeaderCollection));
			Methods[470] = M(t, "get_IfModifiedSince");
			Methods[471] = M(t, "set_IfModifiedSince", typeof(DateTime));
			Methods[472] = M(t, "get_KeepAlive");
			Methods[473] = M(t, "set_KeepAlive", typeof(bool));
			Methods[474] = M(t, "get_MaximumAutomaticRedirections");
			Methods[475] = M(t, "set_MaximumAutomaticRedirections", typeof(int));
			Methods[476] = M(t, "get_MaximumResponseHeadersLength");
			Methods[477] = M(t, "set_MaximumResponseHeadersLength", typeof(int));
			Methods[478] = M(t, "get_DefaultMaximumResponseHeadersLength");
			Methods[479] = M(t, "set_DefaultMaximumResponseHeadersLength", typeof(int));
			Methods[480] = M(t, "get_ReadWriteTimeout");
			Methods[481] = M(t, "set_ReadWriteTimeout", typeof(int));
			Methods[482] = M(t, "get_MediaType");
			Methods[483] = M(t, "set_MediaType", typeof(string));
			Methods[484] = M(t, "get_Method");
			Methods[485] = M(t, "set_Method", typeof(string));
			Methods[486] = M(t, "get_Pipelined");
			Methods[487] = M(t, "set_Pipelined", typeof(bool));
			Methods[488] = M(t, "get_PreAuthenticate");
			Methods[489] = M(t, "set_PreAuthenticate", typeof(bool));
			Methods[490] = M(t, "get_ProtocolVersion");
			Methods[491] = M(t, "set_ProtocolVersion", typeof(Version));
			Methods[492] = M(t, "get_Proxy");
			Methods[493] = M(t, "set_Proxy", typeof(IWebProxy));
			Methods[494] = M(t, "get_Referer");
			Methods[495] = M(t, "set_Referer", typeof(string));
			Methods[496] = M(t, "get_RequestUri");
			Methods[497] = M(t, "get_SendChunked");
			Methods[498] = M(t, "set_SendChunked", typeof(bool));
			Methods[499] = M(t, "get_ServicePoint");
			Methods[500] = M(t, "get_Timeout");
			Methods[501] = M(t, "set_Timeout", typeof(int));
			Methods[502] = M(t, "get_TransferEncoding");
			Methods[503] = M(t, "set_TransferEncoding", typeof(string));
			Methods[504] = M(t, "get_UseDefaultCredentials");
			Methods[505] = M(t, "set_UseDefaultCredentials", typeof(bool));
			Methods[506] = M(t, "get_UserAgent");
			Methods[507] = M(t, "set_UserAgent", typeof(string));
			Methods[508] = M(t, "get_UnsafeAuthenticatedConnectionSharing");
			Methods[509] = M(t, "set_UnsafeAuthenticatedConnectionSharing", typeof(bool));
			Methods[510] = M(t, "AddRange", typeof(int));
			Methods[511] = M(t, "AddRange", typeof(int), typeof(int));
			Methods[512] = M(t, "AddRange", typeof(string), typeof(int));
			Methods[513] = M(t, "AddRange", typeof(string), typeof(int), typeof(int));
			Methods[514] = M(t, "BeginGetRequestStream", typeof(AsyncCallback), typeof(object));
			Methods[515] = M(t, "EndGetRequestStream", typeof(IAsyncResult));
			Methods[516] = M(t, "GetRequestStream");
			Methods[517] = M(t, "BeginGetResponse", typeof(AsyncCallback), typeof(object));
			Methods[518] = M(t, "EndGetResponse", typeof(IAsyncResult));
			Methods[519] = M(t, "GetResponse");
			Methods[520] = M(t, "Abort");
			Methods[521] = M(t, "GetObjectData", typeof(SerializationInfo), typeof(StreamingContext));

			// SocketAddress's byte indexer compiles to get_Item(int) and set_Item(int, byte).
			Methods[522] = M(sa, "get_Family");
			Methods[523] = M(sa, "get_Size");
			Methods[524] = M(sa, "get_Item", typeof(int));
			Methods[525] = M(sa, "set_Item", typeof(int), typeof(byte));

			// Parse and IsLoopback are static; IsLoopback takes the address to test as its
			// argument.
			Methods[526] = M(ip, "Parse", typeof(string));
			Methods[527] = M(ip, "get_AddressFamily");
			Methods[528] = M(ip, "GetAddressBytes");
			Methods[529] = M(ip, "IsLoopback", ip);

			t = typeof(System.Net.WebHeaderCollection);
			Methods[530] = M(t, "get_Item", typeof(string));
			Methods[531] = M(t, "set_Item", typeof(string), typeof(string));

			t = typeof(System.Net.WebException);
			Methods[595] = M(t, "get_Response");
			Methods[596] = M(t, "get_Status");
			Methods[597] = M(t, "GetObjectData", typeof(SerializationInfo), typeof(StreamingContext));
			// GetBaseException is declared on Exception. Instance lookups include public members
			// inherited from base types, so it is found through WebException, and so is
			// get_Message at 218.
			Methods[607] = M(t, "GetBaseException");

			t = typeof(PhysicalAddress);
			Methods[625] = M(t, "Parse", typeof(string));
			Methods[628] = M(t, "GetAddressBytes");

			t = typeof(IPInterfaceProperties);
			Methods[642] = M(t, "GetIPv4Properties");
			Methods[643] = M(t, "GetIPv6Properties");
			Methods[644] = M(t, "get_AnycastAddresses");
			Methods[645] = M(t, "get_DhcpServerAddresses");
			Methods[646] = M(t, "get_DnsAddresses");
			Methods[647] = M(t, "get_DnsSuffix");
			Methods[648] = M(t, "get_GatewayAddresses");
			Methods[649] = M(t, "get_IsDnsEnabled");
			Methods[650] = M(t, "get_IsDynamicDnsEnabled");
			Methods[651] = M(t, "get_MulticastAddresses");
			Methods[652] = M(t, "get_UnicastAddresses");
			Methods[653] = M(t, "get_WinsServersAddresses");

			// Each call takes nine slots, so the next block starts nine later: 654 to 662, 663 to
			// 671, single slots 672 to 677, 678 to 686, 687, 688 to 696, 697 to 705, then 706
			// onward.
			Collection(654, typeof(UnicastIPAddressInformationCollection), typeof(UnicastIPAddressInformation));
			Collection(663, typeof(MulticastIPAddressInformationCollection), typeof(MulticastIPAddressInformation));
			t = typeof(MulticastIPAddressInformation);
			Methods[672] = M(t, "get_AddressPreferredLifetime");
			Methods[673] = M(t, "get_AddressValidLifetime");
			Methods[674] = M(t, "get_DhcpLeaseLifetime");
			Methods[675] = M(t, "get_DuplicateAddressDetectionState");
			Methods[676] = M(t, "get_PrefixOrigin");
			Methods[677] = M(t, "get_SuffixOrigin");
			Collection(678, typeof(GatewayIPAddressInformationCollection), typeof(GatewayIPAddressInformation));
			Methods[687] = M(typeof(GatewayIPAddressInformation), "get_Address");
			// The element type of IPAddressCollection is IPAddress itself, so its Add, Contains
			// and Remove look for IPAddress, and its CopyTo looks for IPAddress[].
			Collection(688, typeof(IPAddressCollection), ip);
			Collection(697, typeof(IPAddressInformationCollection), typeof(IPAddressInformation));
			t = typeof(IPAddressInformation);
			Methods[706] = M(t, "get_Address");
			Methods[707] = M(t, "get_IsDnsEligible");
			Methods[708] = M(t, "get_IsTransient");
			t = typeof(UnicastIPAddressInformation);
			Methods[709] = M(t, "get_AddressPreferredLifetime");
			Methods[710] = M(t, "get_AddressValidLifetime");
			Methods[711] = M(t, "get_DhcpLeaseLifetime");
			Methods[712] = M(t, "get_DuplicateAddressDetectionState");
			Methods[713] = M(t, "get_IPv4Mask");
			Methods[714] = M(t, "get_PrefixOrigin");
			Methods[715] = M(t, "get_SuffixOrigin");

			// The delegates are built last, after every slot is filled. Each index is the slot D
			// wraps: 345 to 348 for the Dns by-name Begin calls and 360 for GetHostName.
			DnsBeginGetHostByName = D<Func<string, AsyncCallback, object, IAsyncResult>>(345);
			DnsBeginResolve = D<Func<string, AsyncCallback, object, IAsyncResult>>(346);
			DnsBeginGetHostAddresses = D<Func<string, AsyncCallback, object, IAsyncResult>>(347);
			DnsBeginGetHostEntry = D<Func<string, AsyncCallback, object, IAsyncResult>>(348);
			DnsGetHostName = D<Func<string>>(360);
			// Chained assignment: the long name is assigned first, then its short alias gets the
			// same delegate instance.
			fv = WebRequestGetDefaultCachePolicy = D<Func<RequestCachePolicy>>(374);
			fw = WebRequestSetDefaultCachePolicy = D<Action<RequestCachePolicy>>(375);
			fx = WebRequestGetDefaultWebProxy = D<Func<IWebProxy>>(391);
			fy = WebRequestSetDefaultWebProxy = D<Action<IWebProxy>>(392);
			fz = WebRequestGetSystemWebProxy = D<Func<IWebProxy>>(403);
			ga = WebRequestRegisterPrefix = D<Func<string, IWebRequestCreate, bool>>(405);
			GetDefaultCachePolicy = D<Func<RequestCachePolicy>>(461);
			SetDefaultCachePolicy = D<Action<RequestCachePolicy>>(462);
			// Func<int> and Action<int> must match the static property's int type exactly, or
			// CreateDelegate throws during type initialization.
			GetDefaultMaximumErrorResponseLength = D<Func<int>>(463);
			SetDefaultMaximumErrorResponseLength = D<Action<int>>(464);
			GetDefaultMaximumResponseHeadersLength = D<Func<int>>(478);
			SetDefaultMaximumResponseHeadersLength = D<Action<int>>(479);
		}

		/// <summary>
		/// The member of the exact parameter list, public or not, instance or static; null if the
		/// framework has none.
		/// </summary>
		private static MethodInfo M(Type type, string name, params Type[] parameterTypes) {
			// With explicit parameter types and no binder, GetMethod returns only a member whose
			// parameters match exactly, or null if none does. Static members declared only on a
			// base class are not searched, because FlattenHierarchy is absent.
			return type.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static, null, parameterTypes, null);
		}

		/// <summary>
		/// The nine members of a framework address collection, in the order the wrappers index them.
		/// </summary>
		private static void Collection(int first, Type collection, Type element) {
			// Worked example: Collection(654, ...) writes Add at 654 through the int indexer
			// getter at 662. CopyTo expects an array of the element type plus an int start, for
			// example UnicastIPAddressInformation[] and int.
			Methods[first] = M(collection, "Add", element);
			Methods[first + 1] = M(collection, "Clear");
			Methods[first + 2] = M(collection, "Contains", element);
			Methods[first + 3] = M(collection, "CopyTo", element.MakeArrayType(), typeof(int));
			Methods[first + 4] = M(collection, "GetEnumerator");
			Methods[first + 5] = M(collection, "Remove", element);
			Methods[first + 6] = M(collection, "get_Count");
			Methods[first + 7] = M(collection, "get_IsReadOnly");
			Methods[first + 8] = M(collection, "get_Item", typeof(int));
		}

		/// <summary>
		/// A null slot yields a null delegate instead of throwing, so a missing method disables
		/// only its own delegate. CreateDelegate without a target binds a static method and throws
		/// if its signature does not fit T. The cast goes through object because T is known only to
		/// be a class.
		/// </summary>
		private static T D<T>(int index) where T : class {
			return Methods[index] == null ? null : (T)(object)Delegate.CreateDelegate(typeof(T), Methods[index]);
		}
	}
}
