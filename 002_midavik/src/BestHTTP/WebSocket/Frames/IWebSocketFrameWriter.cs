	/*
	 * Contract for a WebSocket frame that reports its type and yields its bytes.
	 */
	using System;


namespace BestHTTP.WebSocket.Frames
{
	public interface IWebSocketFrameWriter
	{
		WebSocketFrameTypes Type { get; }
        byte[] Get();
	}
}
