using System;
using IxdaRen.System.Net.Sockets;
using System.IO;
using System.Net.Sockets;

public class SOSSocket {
	
	// Properties
    internal bool socketReady;
	
	// Internals
	private IxdaRen.System.Net.Sockets.TcpClient mySocket;
	private IxdaRen.System.Net.Sockets.NetworkStream theStream;
	private StreamWriter theWriter;
	private StreamReader theReader;
	private String Host = "localhost";
	private int Port = 4444;
	
	
	
	// System Startup.
	public SOSSocket(){
		
		
	}
	
	/********************************
	* Connects a socket to SOS
	* 
	*********************************/
	public void setupSocket() {
		// A failed connect is swallowed and socketReady stays false, so every later write, read
		// and close does nothing.
		try {
			mySocket = new IxdaRen.System.Net.Sockets.TcpClient(Host, Port);
			theStream = mySocket.GetStream();
			theWriter = new StreamWriter(theStream);
			theReader = new StreamReader(theStream);
			socketReady = true;
		}
		catch (Exception) {
		}
	}
	
	/********************************
	 * Write any string over the wire.
	 * 
	 * @param theLine String to write
	 ********************************/
	public void writeSocket(string theLine) {
		if (!socketReady) {
			return;
		}
		String tmpString = theLine;
		theWriter.Write(tmpString);
		theWriter.Flush();
	}
	
	/********************************
	 * Read a line from the socket
	 * 
	 * @return string value of Socket Input
	 ********************************/
	public String readSocket() {
		if (!socketReady)
			return "";
		// Checks DataAvailable so the game loop is not blocked. Returns "" when no data is
		// waiting.
		if(theStream.DataAvailable){
			
			return theReader.ReadLine();		
		} else {
			return "";
		}
	}
	
	/********************************
	 * Close this socket.
	 * 
	 ********************************/
	public void closeSocket() {
		if (!socketReady) {
			return;
		}
		// Resets socketReady so a second close, or a write after close, returns early.
		theWriter.Close();
		theReader.Close();
		mySocket.Close();
		socketReady = false;
	}
	
}//eof
