/*
 * Checks the socket-backed NetworkStream and TcpClient over loopback: bytes written on one end
 * arrive on the other, and closing or disposing one end ends the peer's stream. TcpTests.Listen
 * supplies the listening socket and its port for the first two tests.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using IxdaRen.System.Net;
using IxdaRen.System.Net.Sockets;
using Xunit;

public class StreamTests {
	[Fact]
	public void NetworkStreamReadsAndWritesOverAConnectedSocket() {
		Socket listener = TcpTests.Listen(out int port);
		Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		client.Connect("127.0.0.1", port);
		NetworkStream clientStream = new NetworkStream(client, true);
		NetworkStream serverStream = new NetworkStream(listener.Accept(), true);
		// Five seconds, so a lost write fails the read instead of hanging the test.
		serverStream.ReadTimeout = 5000;
		clientStream.Write(Encoding.ASCII.GetBytes("hello"), 0, 5);
		byte[] buffer = new byte[8];
		Assert.Equal(5, serverStream.Read(buffer, 0, buffer.Length));
		Assert.Equal("hello", Encoding.ASCII.GetString(buffer, 0, 5));
		Assert.True(clientStream.CanRead && clientStream.CanWrite && !clientStream.CanSeek);
		clientStream.Close(0);
		serverStream.Close(0);
		listener.Close();
	}

	[Fact]
	public void DisposingTheStreamClosesTheSocketItOwns() {
		Socket listener = TcpTests.Listen(out int port);
		Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		client.Connect("127.0.0.1", port);
		Socket server = listener.Accept();
		server.ReceiveTimeout = 5000;
		// The true argument hands the stream ownership of client, so leaving the block closes the
		// socket.
		using (new NetworkStream(client, true)) {
		}
		// A zero-byte receive is the peer's orderly close.
		Assert.Equal(0, server.Receive(new byte[4]));
		server.Close();
		listener.Close();
	}

	[Fact]
	public void TcpClientStreamCarriesLinesLikeTheSosLogger() {
		// The standard library's listener on port 0 takes a free port, read back on the next line.
		var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		listener.Start();
		int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
		TcpClient client = new TcpClient("localhost", port);
		NetworkStream stream = client.GetStream();
		using (var server = listener.AcceptTcpClient()) {
			server.ReceiveTimeout = 5000;
			StreamWriter writer = new StreamWriter(stream);
			writer.Write("log line\n");
			writer.Flush();
			var serverReader = new StreamReader(server.GetStream());
			Assert.Equal("log line", serverReader.ReadLine());
			byte[] reply = Encoding.ASCII.GetBytes("command\n");
			server.GetStream().Write(reply, 0, reply.Length);
			// The reply arrives asynchronously, so this polls up to 100 times 20 ms, about 2 s.
			for (int i = 0; i < 100 && !stream.DataAvailable; i++) {
				Thread.Sleep(20);
			}
			Assert.True(stream.DataAvailable);
			Assert.Equal("command", new StreamReader(stream).ReadLine());
			client.Close();
			// Closing the client ends the server's stream with a zero-byte read.
			Assert.Equal(0, server.GetStream().Read(new byte[4], 0, 4));
		}
		listener.Stop();
	}
}
