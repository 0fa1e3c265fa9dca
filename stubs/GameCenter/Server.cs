// Stand-in for the game-center server that Leaderboard signs in to and posts scores to: a plain
// HTTP/1.1 server on 127.0.0.1. Sign-in services are not rebuilt, so the Authorization header is
// not checked. Usage: GameCenter --port 8085 --user NAME:PASSWORD [--user ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

public class GameCenterServer
{
	readonly List<KeyValuePair<string, string>> users = new List<KeyValuePair<string, string>>();
	readonly Action<string> log;
	public readonly TcpListener Listener;

	public GameCenterServer(int port, IEnumerable<string> namesAndPasswords, Action<string> log)
	{
		foreach (var user in namesAndPasswords)
		{
			int colon = user.IndexOf(':');
			users.Add(new KeyValuePair<string, string>(user.Substring(0, colon), user.Substring(colon + 1)));
		}
		this.log = log;
		Listener = new TcpListener(IPAddress.Loopback, port);
		Listener.Start();
	}

	public int Port { get { return ((IPEndPoint)Listener.LocalEndpoint).Port; } }

	public static void Main(string[] args)
	{
		int port = 8085;
		var users = new List<string>();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
			else if (args[i] == "--user") users.Add(args[i + 1]);
		}
		var server = new GameCenterServer(port, users, line => { Console.WriteLine(line); Console.Out.Flush(); });
		Console.WriteLine("listening on 127.0.0.1:" + server.Port);
		server.Serve();
	}

	/// <summary>Answers one connection at a time until the listener stops.</summary>
	public void Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = Listener.AcceptTcpClient(); }
			catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
			using (client)
			using (var stream = client.GetStream())
			{
				try { Answer(stream); }
				catch (IOException) { }
			}
		}
	}

	void Answer(Stream stream)
	{
		string requestLine = ReadLine(stream);
		log(requestLine);
		int length = 0;
		for (string line = ReadLine(stream); line.Length > 0; line = ReadLine(stream))
			if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
		var body = new byte[length];
		for (int read = 0; read < length;)
		{
			int n = stream.Read(body, read, length - read);
			if (n <= 0) throw new IOException("connection closed");
			read += n;
		}
		string[] parts = requestLine.Split(' ');
		Uri target = new Uri(new Uri("http://gamecenter/"), parts[1]);
		int status;
		string answer = "";
		if (parts[0] == "GET" && target.AbsolutePath == "/users") status = SignIn(target.Query, out answer);
		else if (parts[0] == "POST" && target.AbsolutePath == "/games") status = PostScore(Encoding.UTF8.GetString(body));
		else status = 404;
		byte[] content = Encoding.UTF8.GetBytes(answer);
		string head = "HTTP/1.1 " + status + " " + Reason(status) + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
		byte[] headBytes = Encoding.ASCII.GetBytes(head);
		stream.Write(headBytes, 0, headBytes.Length);
		stream.Write(content, 0, content.Length);
	}

	/// <summary>200 with the user's name and id when the hash is the MD5 hex of the user's password.</summary>
	int SignIn(string query, out string answer)
	{
		var fields = query.TrimStart('?').Split('&').Select(p => p.Split(new[] { '=' }, 2))
			.ToDictionary(p => p[0], p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : "");
		answer = "";
		fields.TryGetValue("Username", out string name);
		fields.TryGetValue("HashPassword", out string hash);
		int index = users.FindIndex(u => u.Key == name);
		if (index < 0 || !string.Equals(hash, Md5(users[index].Value), StringComparison.OrdinalIgnoreCase)) return 401;
		answer = JsonSerializer.Serialize(new[] { new { Username = name, Id = index + 1 } });
		return 200;
	}

	int PostScore(string body)
	{
		try
		{
			using (var json = JsonDocument.Parse(body))
			{
				int id = json.RootElement.GetProperty("UserId").GetInt32();
				if (id < 1 || id > users.Count) return 400;
				log("score user=" + id + " score=" + json.RootElement.GetProperty("Score").GetString() + " game=" + json.RootElement.GetProperty("GameId").GetString());
				return 201;
			}
		}
		catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException || e is FormatException)
		{
			return 400;
		}
	}

	static string Md5(string text)
	{
		return Convert.ToHexString(MD5.HashData(Encoding.ASCII.GetBytes(text))).ToLowerInvariant();
	}

	static string Reason(int status)
	{
		return status == 200 ? "OK" : status == 201 ? "Created" : status == 400 ? "Bad Request" : status == 401 ? "Unauthorized" : "Not Found";
	}

	static string ReadLine(Stream stream)
	{
		var line = new StringBuilder();
		for (int b = stream.ReadByte(); b != '\n'; b = stream.ReadByte())
		{
			if (b < 0) throw new IOException("connection closed");
			if (b != '\r') line.Append((char)b);
		}
		return line.ToString();
	}
}
