/*
 * Holds a message and a texture; run shows them through MessageBox unless the text is empty. The
 * copy constructor shares the same texture reference, and the parameterless constructor leaves the
 * texture null.
 */
using UnityEngine;
public class MessageInfo 
{
	private string _message;
	private Texture2D _tex2D;
	
	public MessageInfo(string pMessage,Texture2D pTex2D)
	{
		_message = pMessage;
		_tex2D = pTex2D;
	}
	public MessageInfo(MessageInfo pMessageInfo)
	{
		_message = pMessageInfo._message;
		_tex2D = pMessageInfo._tex2D;
	}
	public MessageInfo()
	{
		_message = string.Empty;
	}
	
	public void setMessage( string pMessage )
	{
		_message = pMessage;
	}
	
	public string getMessage()
	{
		return _message;
	}
	public void run()
	{
		if( _message.Length == 0)	return;
		MessageBox.GetInstance().ShowNewMessage(_message, _tex2D, false);
	}
	
}
