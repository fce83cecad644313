/*
 * Guards the numeric conversion between the library's network enums and the framework's enums of
 * the same name. For each listed pair, every member name of the library enum must also exist in
 * the framework enum and carry the same value. Framework members that the library lacks are not
 * checked.
 */
using System;
using Xunit;
using Net = IxdaRen.System.Net;

public class EnumRuleTests {
	[Fact]
	public void EveryLibraryEnumMemberHasTheFrameworksValue() {
		// The wrappers convert enums by number both ways, so a member with another value than the
		// framework's of the same name would silently turn into a different member.
		Type[][] pairs = {
			new[] { typeof(Net.Sockets.AddressFamily), typeof(System.Net.Sockets.AddressFamily) },
			new[] { typeof(Net.Sockets.SocketType), typeof(System.Net.Sockets.SocketType) },
			new[] { typeof(Net.Sockets.ProtocolType), typeof(System.Net.Sockets.ProtocolType) },
			new[] { typeof(Net.Sockets.SocketFlags), typeof(System.Net.Sockets.SocketFlags) },
			new[] { typeof(Net.Sockets.SocketError), typeof(System.Net.Sockets.SocketError) },
			new[] { typeof(Net.Sockets.SocketOptionLevel), typeof(System.Net.Sockets.SocketOptionLevel) },
			new[] { typeof(Net.Sockets.SocketOptionName), typeof(System.Net.Sockets.SocketOptionName) },
			new[] { typeof(Net.Sockets.SocketShutdown), typeof(System.Net.Sockets.SocketShutdown) },
			new[] { typeof(Net.Sockets.SelectMode), typeof(System.Net.Sockets.SelectMode) },
			new[] { typeof(Net.Sockets.IOControlCode), typeof(System.Net.Sockets.IOControlCode) },
			new[] { typeof(Net.Sockets.TransmitFileOptions), typeof(System.Net.Sockets.TransmitFileOptions) },
			new[] { typeof(Net.WebExceptionStatus), typeof(System.Net.WebExceptionStatus) },
			new[] { typeof(Net.DecompressionMethods), typeof(System.Net.DecompressionMethods) },
			new[] { typeof(Net.NetworkInformation.DuplicateAddressDetectionState), typeof(System.Net.NetworkInformation.DuplicateAddressDetectionState) },
			new[] { typeof(Net.NetworkInformation.PrefixOrigin), typeof(System.Net.NetworkInformation.PrefixOrigin) },
			new[] { typeof(Net.NetworkInformation.SuffixOrigin), typeof(System.Net.NetworkInformation.SuffixOrigin) },
		};
		// A new wrapper enum is covered only once its pair is added to the array above.
		foreach (Type[] pair in pairs) {
			// An int underlying type is required so that converting by number cannot truncate a
			// value.
			Assert.Equal(typeof(int), Enum.GetUnderlyingType(pair[0]));
			foreach (string name in Enum.GetNames(pair[0])) {
				// Enum.Parse on the framework type throws when the name is missing there, so an
				// extra library member also fails the test. Both sides are widened to long because
				// the two values have different enum types.
				Assert.Equal(Convert.ToInt64(Enum.Parse(pair[1], name)), Convert.ToInt64(Enum.Parse(pair[0], name)));
			}
		}
	}
}
