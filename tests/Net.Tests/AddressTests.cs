/*
 * Checks that an IPv4 endpoint serialized to the library's SocketAddress can be rebuilt into an
 * equal IPEndPoint with the same text form.
 */
using IxdaRen.System.Net;
using IxdaRen.System.Net.Sockets;
using Xunit;

public class AddressTests {
	[Fact]
	public void EndPointSerializesAndIsRebuiltEqual() {
		IPAddress address = IPAddress.Parse("127.0.0.1");
		Assert.Equal(new byte[] { 127, 0, 0, 1 }, address.GetAddressBytes());
		Assert.Equal(AddressFamily.InterNetwork, address.AddressFamily);
		IPEndPoint endPoint = new IPEndPoint(address, 8080);
		Assert.Equal(8080, endPoint.Port);
		Assert.Equal(address, endPoint.Address);
		SocketAddress serialized = endPoint.Serialize();
		Assert.Equal(AddressFamily.InterNetwork, serialized.Family);
		// An IPv4 SocketAddress is 16 bytes: family in bytes 0–1, port in bytes 2–3, address from
		// byte 4.
		Assert.Equal(16, serialized.Size);
		// The port goes in big-endian order, so 8080 = 0x1F90 gives 0x1F at byte 2 and 0x90 at
		// byte 3.
		Assert.Equal(0x1F, serialized[2]);
		Assert.Equal(0x90, serialized[3]);
		Assert.Equal(127, serialized[4]);
		IPEndPoint rebuilt = (IPEndPoint)endPoint.Create(serialized);
		Assert.Equal(endPoint, rebuilt);
		Assert.Equal("127.0.0.1:8080", rebuilt.ToString());
	}
}
