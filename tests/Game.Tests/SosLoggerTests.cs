/*
 * Drives the SOS logger over a real loopback socket. One test accepts the logger's connection and
 * checks that a sent message arrives as one escaped line. It then answers with a line that
 * readSocket must return, and after closeSocket expects sends to be dropped and reads to be empty.
 * The other test runs with nobody listening and expects the same quiet empty read.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Game.Tests
{
    // The SOS logger writes through the 003 library's TcpClient to localhost:4444 (its fixed port).
    public class SosLoggerTests
    {
        [Fact]
        public void SosMessageReachesALoopbackListenerEscaped()
        {
            // IPv6Any with DualMode accepts on IPv4 and IPv6 loopback alike, whichever the logger
            // connects through.
            TcpListener listener = new TcpListener(IPAddress.IPv6Any, 4444);
            listener.Server.DualMode = true;
            listener.Start();
            try
            {
                SOS sos = new SOS();
                sos.setupSocket();
                using (System.Net.Sockets.TcpClient peer = listener.AcceptTcpClient())
                {
                    peer.ReceiveTimeout = 5000;
                    sos.send("a<b & c", SOS.Level.WARN);
                    StreamReader reader = new StreamReader(peer.GetStream());
                    Assert.Equal("!SOS<showMessage key=\"WARN\">a&lt;b &amp; c</showMessage>", reader.ReadLine());
                    StreamWriter writer = new StreamWriter(peer.GetStream());
                    writer.Write("ack\n");
                    writer.Flush();
                    string line = "";
                    // Polls up to 100 times at 20 ms, about 2 s, since readSocket gives an empty
                    // string until the line arrives.
                    for (int i = 0; i < 100 && line == ""; i++) { System.Threading.Thread.Sleep(20); line = sos.readSocket(); }
                    Assert.Equal("ack", line);
                    sos.closeSocket();
                    sos.send("after close");
                    Assert.Equal("", sos.readSocket());
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void SosWithNoListenerStaysQuiet()
        {
            SOS sos = new SOS();
            sos.setupSocket();
            sos.send("lost");
            Assert.Equal("", sos.readSocket());
        }
    }
}
