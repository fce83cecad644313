/// <summary>
/// A call MTRemoteManager makes: the path added to its url, the body (null for a GET) and the
/// handling of the answer's bytes.
/// </summary>
public interface IRequest
{
	string prepareURL();
	byte[] parsePostData();
	void parseResponse(byte[] data);
}
