/*
 * Sends one datagram between two UdpClients bound to operating-system-chosen loopback ports. The
 * receiver must report the sender's bound endpoint as the source.
 */
using System.Text;
using IxdaRen.System.Net;
using IxdaRen.System.Net.Sockets;
using Xunit;

public class UdpTests {
	[Fact]
	public void DatagramArrivesWithTheSendersEndPoint() {
		UdpClient receiver = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.1"), 0));
		// Bounds the receive so that a lost datagram fails the test instead of blocking it.
		receiver.Client.ReceiveTimeout = 5000;
		UdpClient sender = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.1"), 0));
		IPEndPoint target = (IPEndPoint)receiver.Client.LocalEndPoint;
		byte[] datagram = Encoding.ASCII.GetBytes("datagram");
		Assert.Equal(datagram.Length, sender.Send(datagram, datagram.Length, target));
		// The any-address endpoint is only a starting value; Receive replaces it through ref with
		// the source.
		IPEndPoint from = new IPEndPoint(IPAddress.Parse("0.0.0.0"), 0);
		Assert.Equal("datagram", Encoding.ASCII.GetString(receiver.Receive(ref from)));
		Assert.Equal(sender.Client.LocalEndPoint, from);
		sender.Close();
		receiver.Close();
	}
}
