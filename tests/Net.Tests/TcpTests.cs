/*
 * Exercises the library's Socket, TcpClient and SocketException over loopback TCP. A blocking
 * exchange, an asynchronous accept and receive, and refused connects are covered. Listen and
 * ClosedPort supply ports that the operating system picks, so tests never hard-code one. The
 * refused-connect checks compare the library's error codes with those of a framework socket on the
 * same closed port.
 */
using System;
using System.Text;
using IxdaRen.System.Net;
using IxdaRen.System.Net.Sockets;
using Xunit;

public class TcpTests {
	/// <summary>
	/// Binding port 0 lets the operating system choose a free port, which is read back from
	/// LocalEndPoint. A backlog of 1 is enough because each test connects one client.
	/// </summary>
	internal static Socket Listen(out int port) {
		Socket listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		listener.Bind(new IPEndPoint(IPAddress.Parse("127.0.0.1"), 0));
		listener.Listen(1);
		port = ((IPEndPoint)listener.LocalEndPoint).Port;
		return listener;
	}

	/// <summary>
	/// Opens a listener on a free port and closes it at once, so nothing listens on the returned
	/// port and connects to it are refused.
	/// </summary>
	internal static int ClosedPort() {
		Socket probe = Listen(out int port);
		probe.Close();
		return port;
	}

	[Fact]
	public void BytesGoBothWaysOverLoopback() {
		Socket listener = Listen(out int port);
		Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		// The 5000 ms timeouts make a missing reply fail the test instead of hanging it.
		client.ReceiveTimeout = 5000;
		client.Connect(IPAddress.Parse("127.0.0.1"), port);
		Socket server = listener.Accept();
		server.ReceiveTimeout = 5000;
		client.Send(Encoding.ASCII.GetBytes("ping"));
		byte[] buffer = new byte[16];
		Assert.Equal("ping", Encoding.ASCII.GetString(buffer, 0, server.Receive(buffer)));
		server.Send(Encoding.ASCII.GetBytes("pong"));
		// Poll takes microseconds, so 5000000 waits up to 5 seconds for "pong" to become readable.
		Assert.True(client.Poll(5000000, SelectMode.SelectRead));
		Assert.Equal("pong", Encoding.ASCII.GetString(buffer, 0, client.Receive(buffer)));
		server.Shutdown(SocketShutdown.Both);
		// After the server shuts down both directions, Receive returns 0, meaning an orderly end
		// of stream.
		Assert.Equal(0, client.Receive(buffer));
		client.Close();
		server.Close();
		listener.Close();
	}

	[Fact]
	public void AcceptAndReceiveWorkAsynchronously() {
		Socket listener = Listen(out int port);
		// The accept is started before the client connects, so it completes when the connection
		// arrives.
		IAsyncResult accepting = listener.BeginAccept(null, null);
		Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		client.Connect("127.0.0.1", port);
		Assert.True(accepting.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(5)));
		Socket server = listener.EndAccept(accepting);
		byte[] buffer = new byte[16];
		// The receive is started before anything is sent, so its completion comes from the data
		// arriving.
		IAsyncResult receiving = server.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, null, null);
		client.Send(Encoding.ASCII.GetBytes("async"));
		Assert.True(receiving.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(5)));
		// 5 is the byte length of "async".
		Assert.Equal(5, server.EndReceive(receiving));
		client.Close();
		server.Close();
		listener.Close();
	}

	[Fact]
	public void RefusedConnectGivesTheLibrarySocketException() {
		int port = ClosedPort();
		Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		SocketException refused = Assert.Throws<SocketException>(() => client.Connect(new IPEndPoint(IPAddress.Parse("127.0.0.1"), port)));
		Assert.Equal(SocketError.ConnectionRefused, refused.SocketErrorCode);
		client.Close();
	}

	[Fact]
	public void RefusedCodeMatchesTheFrameworkOnThisPlatform() {
		// The code crosses to the library exception as a number; it must come back as the same
		// platform code and the same portable code the framework reports.
		int port = ClosedPort();
		var framework = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
		var expected = Assert.Throws<System.Net.Sockets.SocketException>(() => framework.Connect(System.Net.IPAddress.Loopback, port));
		// The TcpClient constructor connects immediately, so the refusal is thrown from the
		// constructor.
		SocketException viaTcpClient = Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", port));
		Assert.Equal(expected.ErrorCode, viaTcpClient.ErrorCode);
		Assert.Equal((int)expected.SocketErrorCode, (int)viaTcpClient.SocketErrorCode);
		framework.Close();
	}
}
