/*
 * Resolves localhost through the library's Dns wrappers, both synchronously and through the
 * Begin/End pair, and expects a loopback address either way.
 */
using System;
using System.Linq;
using IxdaRen.System.Net;
using Xunit;

public class DnsTests {
	[Fact]
	public void LocalhostResolvesToLoopbackThroughTheWrappers() {
		IPHostEntry entry = Dns.GetHostEntry("localhost");
		Assert.Contains(entry.AddressList, a => IPAddress.IsLoopback(a));
		Assert.Contains(Dns.GetHostAddresses("localhost"), a => IPAddress.IsLoopback(a));
		Assert.False(string.IsNullOrEmpty(Dns.GetHostName()));
		IAsyncResult pending = Dns.BeginGetHostEntry("localhost", null, null);
		// The bounded wait makes a hung lookup fail the test, and EndGetHostEntry runs only after
		// completion.
		Assert.True(pending.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(10)));
		Assert.Contains(Dns.EndGetHostEntry(pending).AddressList, a => IPAddress.IsLoopback(a));
	}
}
