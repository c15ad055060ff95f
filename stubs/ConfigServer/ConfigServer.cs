// Stand-in for the game's remote config server (the address CSharpRoot.WebGet fetches Config.xml
// from, http://data.cdn.example/...). It listens on 127.0.0.1 (the port on its command line, or
// 8765) and answers every GET, whatever address it names, with the Config.xml beside it. The game
// reaches it as its HTTP proxy: with http_proxy=http://127.0.0.1:<port> set, the game's fetch
// arrives here as "GET http://data.cdn.example/... HTTP/1.1".
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

public static class ConfigServer
{
	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
		byte[] body = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Config.xml"));
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("Config.xml on 127.0.0.1:" + port);
		while (true)
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				client.ReceiveTimeout = 5000;
				try
				{
					Answer(client.GetStream(), body);
				}
				catch (IOException e)
				{
					Console.WriteLine(e.Message);
				}
			}
		}
	}

	static void Answer(NetworkStream stream, byte[] body)
	{
		StreamReader reader = new StreamReader(stream, Encoding.ASCII);
		string request = reader.ReadLine() ?? string.Empty;
		while (!string.IsNullOrEmpty(reader.ReadLine()))
		{
			// the headers: nothing in them changes the answer
		}
		Console.WriteLine(request);
		bool get = request.StartsWith("GET ");
		string head = (get ? "HTTP/1.1 200 OK" : "HTTP/1.1 405 Method Not Allowed") + "\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: "
			+ (get ? body.Length : 0) + "\r\nConnection: close\r\n\r\n";
		stream.Write(Encoding.ASCII.GetBytes(head));
		if (get)
		{
			stream.Write(body);
		}
	}
}
