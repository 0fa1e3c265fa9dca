/*
 * Sends one HTTP request over a raw TCP connection and parses the reply by hand. Send writes the
 * request head and optional body, then Response.Read reads the status line and headers and takes
 * the body as chunks, as Content-Length bytes or up to the end of the stream, and finally undoes
 * gzip or deflate. A caller checks isDone and then response, which is null after a caught failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Sockets;
using System.Text;

namespace HTTP
{
	/// <summary>
	/// One HTTP/1.1 exchange: the request line, the added headers and the body go to the URI's host,
	/// or to the proxy that http_proxy names; Send() returns once the response is read or the
	/// connection failed or timed out (response stays null).
	/// </summary>
	public class Request
	{
		public string method;
		public Uri uri;
		public string protocol = "HTTP/1.1";
		public byte[] bytes;
		public Response response;
		public bool isDone;
		/// <summary>A server that sends nothing for this long counts as a failed connection.</summary>
		public const int TimeoutMilliseconds = 10000;
		List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();

		public Request(string method, string uri)
		{
			// The method is upper-cased, so "get" is sent as GET. A relative or malformed URI
			// throws here, outside Send's catch.
			this.method = method.ToUpperInvariant();
			this.uri = new Uri(uri);
		}

		public void AddHeader(string name, string value)
		{
			headers.Add(new KeyValuePair<string, string>(name, value));
		}

		public void Send()
		{
			try
			{
				string proxy = Environment.GetEnvironmentVariable("http_proxy");
				Uri server = string.IsNullOrEmpty(proxy) ? uri : new Uri(proxy);
				// Any read that waits more than 10 s fails with an IOException, which the catch
				// below turns into a null response.
				using (var client = new TcpClient(server.Host, server.Port) { ReceiveTimeout = TimeoutMilliseconds })
				using (var stream = client.GetStream())
				{
					var head = new StringBuilder();
					// Direct requests use path and query ("GET /users?Username=a HTTP/1.1");
					// through a proxy the absolute URI goes on the request line.
					head.Append(method + " " + (server == uri ? uri.PathAndQuery : uri.AbsoluteUri) + " " + protocol + "\r\n");
					// Only headers given to AddHeader are sent, in the order added and with
					// duplicates kept, plus Content-Length when there is a body.
					foreach (var header in headers)
						head.Append(header.Key + ": " + header.Value + "\r\n");
					if (bytes != null)
						head.Append("Content-Length: " + bytes.Length + "\r\n");
					head.Append("\r\n");
					// Encoding.ASCII turns any non-ASCII character in the head into '?'.
					byte[] headBytes = Encoding.ASCII.GetBytes(head.ToString());
					stream.Write(headBytes, 0, headBytes.Length);
					if (bytes != null)
						stream.Write(bytes, 0, bytes.Length);
					response = Response.Read(stream);
				}
			}
			catch (Exception e) when (e is IOException || e is SocketException || e is FormatException)
			{
				// Other exception types escape Send, and isDone then stays false.
				response = null;
			}
			isDone = true;
		}
	}

	public class Response
	{
		public int status;
		public string message;
		/// <summary>
		/// Names match case-insensitively; a repeated header keeps its last value.
		/// </summary>
		public Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public byte[] bytes;

		public string Text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		internal static Response Read(Stream stream)
		{
			var response = new Response();
			// At most three parts, so "HTTP/1.1 404 Not Found" keeps "Not Found" whole. A
			// non-numeric status throws FormatException, which Send catches.
			string[] statusLine = ReadLine(stream).Split(new[] { ' ' }, 3);
			response.status = int.Parse(statusLine[1]);
			response.message = statusLine.Length > 2 ? statusLine[2] : string.Empty;
			for (string line = ReadLine(stream); line.Length > 0; line = ReadLine(stream))
			{
				int colon = line.IndexOf(':');
				response.headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
			}
			var body = new MemoryStream();
			string value;
			// Chunked framing is checked first, so it wins when Content-Length is also present.
			if (response.headers.TryGetValue("Transfer-Encoding", out value) && value.Contains("chunked"))
			{
				// Chunk sizes are hex with extensions after ';' dropped: "1a;x" means 26 bytes. A
				// size of zero ends the loop, and ReadLine after each chunk consumes its trailing
				// CRLF.
				for (int size = Convert.ToInt32(ReadLine(stream).Split(';')[0], 16); size > 0; size = Convert.ToInt32(ReadLine(stream).Split(';')[0], 16))
				{
					Copy(stream, body, size);
					ReadLine(stream);
				}
			}
			else if (response.headers.TryGetValue("Content-Length", out value))
				Copy(stream, body, int.Parse(value));
			else
				stream.CopyTo(body);
			response.bytes = body.ToArray();
			// Other encodings leave the bytes unchanged; "deflate" is read as zlib-wrapped data.
			if (response.headers.TryGetValue("Content-Encoding", out value) && (value == "gzip" || value == "deflate"))
			{
				Stream decoder = value == "gzip" ? (Stream)new GZipStream(new MemoryStream(response.bytes), CompressionMode.Decompress) : new ZLibStream(new MemoryStream(response.bytes), CompressionMode.Decompress);
				var plain = new MemoryStream();
				decoder.CopyTo(plain);
				response.bytes = plain.ToArray();
			}
			return response;
		}

		static string ReadLine(Stream stream)
		{
			var line = new StringBuilder();
			// Each byte becomes one char, so multi-byte UTF-8 in headers is not decoded; CR is
			// dropped and LF ends the line.
			for (int b = stream.ReadByte(); b != '\n'; b = stream.ReadByte())
			{
				if (b < 0)
					throw new IOException("connection closed");
				if (b != '\r')
					line.Append((char)b);
			}
			return line.ToString();
		}

		static void Copy(Stream from, Stream to, int count)
		{
			byte[] buffer = new byte[count];
			for (int read = 0; read < count;)
			{
				// Read may return fewer bytes than asked, so this loops; a stream that ends early
				// throws IOException.
				int n = from.Read(buffer, read, count - read);
				if (n <= 0)
					throw new IOException("connection closed");
				read += n;
			}
			to.Write(buffer, 0, count);
		}
	}
}
