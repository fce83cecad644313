/*
 * Defines the socket enums that the wrappers convert to and from the framework by integer value.
 * Only some of the framework's members are named. A number with no member here still converts
 * through Enum.ToObject, and its ToString then shows the bare number.
 */
namespace IxdaRen.System.Net.Sockets {
	// The library's own socket enums. Values cross to and from the framework by number
	// (Enum.ToObject and unboxing), so each member keeps the framework's value.

	public enum AddressFamily : int {
		Unknown = -1,
		Unspecified = 0,
		InterNetwork = 2,
		InterNetworkV6 = 23,
	}

	public enum SocketType : int {
		Unknown = -1,
		Stream = 1,
		Dgram = 2,
	}

	public enum ProtocolType : int {
		Unknown = -1,
		Tcp = 6,
		Udp = 17,
	}

	/// <summary>
	/// There is no Flags attribute, so a combined value such as OutOfBand with Peek (3) converts
	/// but prints as 3.
	/// </summary>
	public enum SocketFlags : int {
		None = 0,
		OutOfBand = 1,
		Peek = 2,
	}

	public enum SocketError : int {
		/// <summary>
		/// This member shares its enum's name and stands for a general failure, apart from Success.
		/// </summary>
		SocketError = -1,
		Success = 0,
		Interrupted = 10004,
		AccessDenied = 10013,
		WouldBlock = 10035,
		AddressAlreadyInUse = 10048,
		ConnectionReset = 10054,
		NotConnected = 10057,
		TimedOut = 10060,
		ConnectionRefused = 10061,
		HostNotFound = 11001,
	}

	public enum SocketOptionLevel : int {
		IP = 0,
		Tcp = 6,
		Udp = 17,
		Socket = 65535,
	}

	public enum SocketOptionName : int {
		ReuseAddress = 4,
		KeepAlive = 8,
		Linger = 128,
		SendTimeout = 4101,
		ReceiveTimeout = 4102,
	}

	public enum SocketShutdown : int {
		Receive = 0,
		Send = 1,
		Both = 2,
	}

	public enum SelectMode : int {
		SelectRead = 0,
		SelectWrite = 1,
		SelectError = 2,
	}

	public enum IOControlCode : int {
		DataToRead = 1074030207,
	}

	public enum TransmitFileOptions : int {
		UseDefaultWorkerThread = 0,
		Disconnect = 1,
		ReuseSocket = 2,
	}
}
