// Stand-in for BestHTTP's WebSocketFrameTypes, the frame kinds of the WebSocket protocol (RFC 6455 opcodes)
// that the plug-in's own IWebSocketFrameWriter names.
namespace BestHTTP.WebSocket.Frames
{
	public enum WebSocketFrameTypes : byte
	{
		Continuation = 0x0,
		Text = 0x1,
		Binary = 0x2,
		ConnectionClose = 0x8,
		Ping = 0x9,
		Pong = 0xA
	}
}
