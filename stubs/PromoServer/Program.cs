// Stand-in for the promotion server: serves www/ and prints the stats reports, on 127.0.0.1 only; the game reaches it through http_proxy.
using System.Net;
using System.Net.Sockets;
using System.Text;

int port = int.Parse(args[0]);
string root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "www")) + Path.DirectorySeparatorChar;
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"listening on 127.0.0.1:{port}");
Console.Out.Flush();
while (true)
{
	var client = await listener.AcceptTcpClientAsync();
	_ = Task.Run(() => Serve(client));
}

void Serve(TcpClient client)
{
	using (client)
	{
		var stream = client.GetStream();
		var reader = new StreamReader(stream, Encoding.ASCII);
		string[] request = (reader.ReadLine() ?? "").Split(' ');
		while (!string.IsNullOrEmpty(reader.ReadLine())) { }
		// Proxy form (absolute URI) or origin form (path).
		var uri = new Uri(new Uri("http://promo.example/"), request.Length > 1 ? request[1] : "/");
		string path = Uri.UnescapeDataString(uri.AbsolutePath);
		int code = 404;
		string type = "text/plain";
		byte[] body = Encoding.ASCII.GetBytes("not found");
		bool stats = path == "/ads_mgmt/controllers/set_ads_stats.php";
		if (stats)
		{
			code = 200;
			body = Encoding.ASCII.GetBytes("ok");
		}
		else
		{
			string file = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
			if (file.StartsWith(root) && File.Exists(file))
			{
				code = 200;
				body = File.ReadAllBytes(file);
				if (file.EndsWith(".png")) type = "image/png";
			}
		}
		Console.WriteLine($"{request[0]} {path} {code}");
		if (stats)
			Console.WriteLine("stats: " + Uri.UnescapeDataString(uri.Query.TrimStart('?').Replace('&', ' ')));
		string head = $"HTTP/1.1 {code} {(code == 200 ? "OK" : "Not Found")}\r\nContent-Type: {type}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n";
		stream.Write(Encoding.ASCII.GetBytes(head));
		stream.Write(body);
	}
}
