using System;

public class SOS : SOSSocket {
	/// <summary>
	/// Values start at 1. The level name, not its number, is sent as the message key.
	/// </summary>
	public enum Level{DEBUG=1, INFO, WARN, ERROR, FINEST};
	
	// Internals
	string Host = "localhost";
	int Port = 4444;
	
	
	
	// System Startup.
	public SOS(){
		
	}
	/********************************
	method called for logging in sos
	pass string msg and level type
	********************************/
	public void send(string msg, Level level=Level.DEBUG)
	{
		// & is replaced first. Done later, it would turn the &lt; and &gt; produced here into
		// &amp;lt; and &amp;gt;.
		msg = msg.Replace("&","&amp;");
		msg = msg.Replace("<","&lt;");
		msg = msg.Replace(">","&gt;");
		// Each message is one !SOS-prefixed XML element, ended by a newline and a null character.
		string writeline = "!SOS";
		writeline += "<showMessage key=\"" + level.ToString() + "\">";
		writeline += msg + "</showMessage>\n";
		//write the data via sockets.
		writeSocket (writeline + "\0");
	}
	
	public void sendFolded(string title,string msg, Level level=Level.DEBUG){
		
		// Title and message are escaped the same way, because both go inside XML elements.
		msg = msg.Replace("&","&amp;");
		msg = msg.Replace("<","&lt;");
		msg = msg.Replace(">","&gt;");
		title = title.Replace("&","&amp;");
		title = title.Replace("<","&lt;");
		title = title.Replace(">","&gt;");
		
		string writeline = "!SOS";
		writeline += "<showFoldMessage key=\"" + level.ToString() + "\">";
		writeline +="<title>"+title +"</title>";
		writeline +="<message>"+msg +"</message>";
		
		writeline += "</showFoldMessage>\n";
		//write the data via sockets.
		writeSocket (writeline + "\0");
		
		
	}
	
}//eof class
