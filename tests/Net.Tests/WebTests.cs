/*
 * Drives the library's WebRequest and HttpWebRequest wrappers against a framework HttpListener on
 * a loopback port. The constructor finds a free port, starts the listener and starts a background
 * thread that answers requests. xUnit makes a fresh instance per test, so each test gets its own
 * server, which Dispose closes. The tests cover GET, POST with a header and body, 404 as a
 * protocol error in both synchronous and asynchronous form, and a refused connection.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using IxdaRen.System.Net;
using Xunit;

public class WebTests : IDisposable {
	private readonly System.Net.HttpListener server = new System.Net.HttpListener();
	private readonly string root;

	public WebTests() {
		// A TCP listener on port 0 finds a free port and is stopped again, because the
		// HttpListener prefix needs an explicit port.
		var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		root = "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		server.Prefixes.Add(root);
		server.Start();
		// A background thread cannot keep the process alive if it is still blocked in GetContext.
		new Thread(Serve) { IsBackground = true }.Start();
	}

	// GET /hello answers "hi" with a header; POST /echo answers the body and X-Req header back;
	// anything else is 404 with a body.
	private void Serve() {
		while (server.IsListening) {
			System.Net.HttpListenerContext context;
			// GetContext throws once Dispose has closed the listener, and returning ends the
			// thread.
			try { context = server.GetContext(); } catch (Exception) { return; }
			// The whole body is read before answering; for a GET request it is empty.
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			string path = context.Request.Url.AbsolutePath;
			string answer = path == "/hello" ? "hi" : path == "/echo" ? context.Request.HttpMethod + " " + context.Request.Headers["X-Req"] + " " + body : "missing";
			context.Response.StatusCode = path == "/hello" || path == "/echo" ? 200 : 404;
			// X-Answer is set on every reply, including 404, so tests can read it from any
			// response.
			context.Response.Headers["X-Answer"] = "yes";
			byte[] bytes = Encoding.UTF8.GetBytes(answer);
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			// Closing the response sends it and ends that request.
			context.Response.Close();
		}
	}

	public void Dispose() {
		server.Close();
	}

	/// <summary>
	/// Disposing the reader also closes the response stream.
	/// </summary>
	private static string Read(WebResponse response) {
		using (var reader = new StreamReader(response.GetResponseStream())) {
			return reader.ReadToEnd();
		}
	}

	[Fact]
	public void GetAndPostGoThroughTheWrappers() {
		HttpWebRequest get = (HttpWebRequest)WebRequest.Create(root + "hello");
		get.Timeout = 10000;
		HttpWebResponse got = (HttpWebResponse)get.GetResponse();
		Assert.Equal(System.Net.HttpStatusCode.OK, got.StatusCode);
		Assert.Equal("yes", got.GetResponseHeader("X-Answer"));
		Assert.Equal("hi", Read(got));
		got.Close();

		HttpWebRequest post = (HttpWebRequest)WebRequest.Create(new Uri(root + "echo"));
		post.Timeout = 10000;
		post.Method = "POST";
		post.ContentType = "text/plain";
		post.Headers["X-Req"] = "header";
		byte[] body = Encoding.UTF8.GetBytes("body");
		// ContentLength is set before GetRequestStream. The stream is closed before GetResponse so
		// the request body is complete.
		post.ContentLength = body.Length;
		using (Stream requestStream = post.GetRequestStream()) {
			requestStream.Write(body, 0, body.Length);
		}
		WebResponse posted = post.GetResponse();
		Assert.Equal("yes", posted.Headers["X-Answer"]);
		// The echo joins method, X-Req header and body with spaces: "POST" + " " + "header" + " "
		// + "body".
		Assert.Equal("POST header body", Read(posted));
		posted.Close();
	}

	[Fact]
	public void NotFoundGivesProtocolErrorWithItsResponse() {
		HttpWebRequest request = (HttpWebRequest)WebRequest.Create(root + "nothing");
		request.Timeout = 10000;
		WebException error = Assert.Throws<WebException>(() => request.GetResponse());
		Assert.Equal(WebExceptionStatus.ProtocolError, error.Status);
		// For a protocol error, the exception carries the server's response, whose body is still
		// readable.
		HttpWebResponse response = Assert.IsType<HttpWebResponse>(error.Response);
		Assert.Equal(System.Net.HttpStatusCode.NotFound, response.StatusCode);
		Assert.Equal("missing", Read(response));
	}

	[Fact]
	public void RefusedConnectionGivesTheFrameworksStatusAndNoResponse() {
		// .NET 10's own HttpWebRequest reports a refused connection as UnknownError (Mono said
		// ConnectFailure); the library passes the framework's status through by number.
		string url = "http://127.0.0.1:" + TcpTests.ClosedPort() + "/";
		// The framework's own request to the same closed port supplies the expected status.
		var framework = Assert.Throws<System.Net.WebException>(() => System.Net.WebRequest.Create(url).GetResponse());
		HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
		request.Timeout = 10000;
		WebException error = Assert.Throws<WebException>(() => request.GetResponse());
		Assert.Equal((int)framework.Status, (int)error.Status);
		// No server answered, so there is no response to attach.
		Assert.Null(error.Response);
	}

	[Fact]
	public void AsynchronousNotFoundAlsoGivesTheLibraryException() {
		HttpWebRequest request = (HttpWebRequest)WebRequest.Create(root + "nothing");
		IAsyncResult pending = request.BeginGetResponse(null, null);
		// No request Timeout is set here, so the wait on the handle is the test's only bound.
		Assert.True(pending.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(10)));
		// The failure surfaces from EndGetResponse, not from BeginGetResponse, as the library's
		// WebException.
		WebException error = Assert.Throws<WebException>(() => request.EndGetResponse(pending));
		Assert.Equal(WebExceptionStatus.ProtocolError, error.Status);
		Assert.Equal(System.Net.HttpStatusCode.NotFound, ((HttpWebResponse)error.Response).StatusCode);
	}
}
