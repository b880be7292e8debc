// Stand-in of the game's server (game-api.example/api.php) for running the game's scripts outside Unity:
// a minimal HTTP handler on 127.0.0.1 answering the actions GameFacadeManager sends, with state per device in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

public class GameServer
{
	class Device
	{
		public int days;
		public DateTime signDay, offerDay, cardUntil, cardDay;
		public string name = "";
		public HashSet<string> used = new HashSet<string>();
	}

	class Code
	{
		public string code { get; set; }
		public int price { get; set; }
		public int carid { get; set; }
		public int monthcard { get; set; }
	}

	readonly Dictionary<string, Device> devices = new Dictionary<string, Device>();
	readonly Dictionary<string, Code> codes = new Dictionary<string, Code>();
	TcpListener listener;

	// the server's date, which decides sign-in days, the daily offer and the month card
	public Func<DateTime> Today = () => DateTime.Today;

	public GameServer()
	{
		string file = Path.Combine(AppContext.BaseDirectory, "codes.json");
		foreach (Code c in JsonSerializer.Deserialize<List<Code>>(File.ReadAllText(file)))
			codes[c.code] = c;
	}

	// port 0 takes a free one; returns the port listened on
	public int Start(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(Accept);
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	public void Stop()
	{
		listener.Stop();
	}

	async Task Accept()
	{
		while (true)
		{
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			_ = Task.Run(() => Serve(client));
		}
	}

	void Serve(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			string line;
			int length = 0;
			while (!string.IsNullOrEmpty(line = reader.ReadLine()))
				if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
					length = int.Parse(line.Substring(15).Trim());
			reader.ReadBlock(new char[length], 0, length);
			string status = "200 OK", body;
			if (request.Length == 3 && request[1].StartsWith("/api.php?"))
			{
				lock (devices) body = Answer(Query(request[1].Substring(9)));
			}
			else
			{
				status = "404 Not Found";
				body = "{}";
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: "
				+ bytes.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(bytes, 0, bytes.Length);
		}
	}

	static Dictionary<string, string> Query(string q)
	{
		Dictionary<string, string> d = new Dictionary<string, string>();
		foreach (string pair in q.Split('&'))
		{
			int i = pair.IndexOf('=');
			if (i > 0)
				d[pair.Substring(0, i)] = WebUtility.UrlDecode(pair.Substring(i + 1));
		}
		return d;
	}

	string Answer(Dictionary<string, string> q)
	{
		q.TryGetValue("action", out string action);
		q.TryGetValue("imei", out string imei);
		if (!devices.TryGetValue(imei ?? "", out Device d))
			devices[imei ?? ""] = d = new Device();
		DateTime today = Today();
		switch (action)
		{
			case "sign_in": // 0 and the consecutive day 1..7; 1 when already signed in today
				if (d.signDay == today)
					return "{\"result\":1,\"days\":" + d.days + "}";
				d.days = d.signDay == today.AddDays(-1) && d.days < 7 ? d.days + 1 : 1;
				d.signDay = today;
				return "{\"result\":0,\"days\":" + d.days + "}";
			case "checkuser":
				return "{\"result\":0,\"name\":" + JsonSerializer.Serialize(d.name, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }) + "}";
			case "savename": // 0 saved, 1 refused characters, 2 empty
				q.TryGetValue("name", out string name);
				if (string.IsNullOrEmpty(name))
					return "{\"result\":2}";
				if (!Regex.IsMatch(name, @"^[\p{L}\p{N}_]+$"))
					return "{\"result\":1}";
				d.name = name;
				return "{\"result\":0}";
			case "monthcard": // 0 no card, 1 card, 2 today's reward taken; check=1 takes it: 3 taken now
				bool card = d.cardUntil >= today;
				if (q.GetValueOrDefault("check") != "1" || !card || d.cardDay == today)
					return "{\"result\":" + (!card ? 0 : d.cardDay == today ? 2 : 1) + "}";
				d.cardDay = today;
				return "{\"result\":3}";
			case "preferential": // 0 today's offer open (sure=1 claims it), 1 already claimed
				bool open = d.offerDay != today;
				if (q.GetValueOrDefault("sure") == "1" && open)
					d.offerDay = today;
				return "{\"result\":" + (open ? 0 : 1) + "}";
			case "recvcompensation": // 0 with gold (thousands) and car; 1 malformed; 2 unknown or used by this device
				string c = q.GetValueOrDefault("code") ?? "";
				if (!Regex.IsMatch(c, "^[A-Za-z0-9]{4,16}$"))
					return "{\"result\":1}";
				if (!codes.TryGetValue(c, out Code code) || !d.used.Add(c))
					return "{\"result\":2}";
				if (code.monthcard > 0)
					d.cardUntil = today.AddDays(code.monthcard - 1);
				return "{\"result\":0,\"price\":" + code.price + ",\"carid\":" + code.carid + "}";
		}
		return "{\"result\":-1}";
	}
}
