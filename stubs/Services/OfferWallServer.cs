// Stand-in for the offer-wall company's REST server: a small HTTP server on 127.0.0.1 that hands out featured offers and records clicks.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public class OfferWallServer : IDisposable
{
	public class Offer
	{
		public int Id;
		public string DisplayName;
		public string Description;
		public int Payout;
		public string Currency = "coins";
		public string RedirectUrl;
		public bool Available = true;
	}

	static OfferWallServer s_Current;
	static readonly byte[] s_Icon = BuildIcon();

	// Offers is guarded by locking the list itself (callers may do the same); sessions and
	// balances by m_Lock.
	readonly object m_Lock = new object();
	readonly HttpListener m_Listener;
	readonly Thread m_Thread;
	// The device each session was opened for.
	readonly Dictionary<string, string> m_Devices = new Dictionary<string, string>();
	// Pending balance per device, whichever session earned it: currency -> amount, in the order
	// first credited.
	readonly Dictionary<string, OrderedDictionary<string, int>> m_Balances = new Dictionary<string, OrderedDictionary<string, int>>();
	volatile bool m_Stopped;

	public static OfferWallServer Current { get { return s_Current; } }
	public string BaseUrl { get; }
	public List<Offer> Offers { get; } = new List<Offer>();

	OfferWallServer(HttpListener listener, int port)
	{
		m_Listener = listener;
		BaseUrl = "http://127.0.0.1:" + port;
		m_Thread = new Thread(Serve) { IsBackground = true, Name = "OfferWallServer" };
	}

	public static OfferWallServer Start()
	{
		for (int attempt = 0; ; attempt++)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			try
			{
				listener.Start();
			}
			catch (HttpListenerException)
			{
				// Another process took the port between the probe and the start; try a new one.
				listener.Close();
				if (attempt >= 5) throw;
				continue;
			}

			OfferWallServer server = new OfferWallServer(listener, port);
			server.Offers.Add(new Offer
			{
				Id = 101,
				DisplayName = "Try Space Puzzle",
				Description = "Install and open the game",
				Payout = 250,
				Currency = "coins",
				RedirectUrl = "market://details?id=com.example.spacepuzzle",
			});
			server.m_Thread.Start();
			s_Current = server;
			return server;
		}
	}

	public string CreateSession(string deviceId)
	{
		string id = Guid.NewGuid().ToString("N");
		lock (m_Lock) m_Devices[id] = deviceId;
		return id;
	}

	/// <summary>Credits the device of the session; an unknown session is not credited.</summary>
	public void Credit(string sessionId, int amount, string currency)
	{
		lock (m_Lock)
		{
			string device;
			if (sessionId == null || !m_Devices.TryGetValue(sessionId, out device)) return;
			OrderedDictionary<string, int> balance;
			if (!m_Balances.TryGetValue(device, out balance)) m_Balances[device] = balance = new OrderedDictionary<string, int>();
			int owed;
			balance.TryGetValue(currency, out owed);
			balance[currency] = owed + amount;
		}
	}

	public string TakeBalance(string sessionId)
	{
		lock (m_Lock)
		{
			string device;
			OrderedDictionary<string, int> balance;
			if (sessionId == null || !m_Devices.TryGetValue(sessionId, out device) || !m_Balances.TryGetValue(device, out balance)) return null;
			while (balance.Count > 0)
			{
				KeyValuePair<string, int> owed = balance.GetAt(0);
				balance.RemoveAt(0);
				if (owed.Value != 0) return owed.Value + "##" + owed.Key;
			}
			return null;
		}
	}

	public void Dispose()
	{
		if (m_Stopped) return;
		m_Stopped = true;
		m_Listener.Close();
		if (Thread.CurrentThread != m_Thread) m_Thread.Join(2000);
		Interlocked.CompareExchange(ref s_Current, null, this);
	}

	void Serve()
	{
		while (!m_Stopped)
		{
			HttpListenerContext context;
			try
			{
				context = m_Listener.GetContext();
			}
			catch (Exception)
			{
				if (m_Stopped || !m_Listener.IsListening) return;
				continue;
			}
			try
			{
				Handle(context);
			}
			catch (Exception e)
			{
				try { Reply(context, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); } catch (Exception) { }
			}
		}
	}

	void Handle(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		string path = request.Url.AbsolutePath;

		string body;
		using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();

		if (request.HttpMethod == "POST" && path.EndsWith("/Offer/Featured/Get"))
		{
			byte[] json = FeaturedOffer();
			if (json == null) Reply(context, 404, "application/json", Encoding.UTF8.GetBytes("{}"));
			else Reply(context, 200, "application/json", json);
		}
		else if (request.HttpMethod == "POST" && path.EndsWith("/Device/Offer/Click/Put"))
		{
			Reply(context, 200, "application/json", Click(body));
		}
		else if (request.HttpMethod == "GET" && path.StartsWith("/icon/") && path.EndsWith(".png"))
		{
			Reply(context, 200, "image/png", s_Icon);
		}
		else
		{
			Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
		}
	}

	byte[] FeaturedOffer()
	{
		Offer offer;
		lock (Offers) offer = Offers.Find(o => o.Available);
		if (offer == null) return null;

		return Write(w =>
		{
			w.WriteString("MessageBoxTitle", "Earn " + offer.Payout + " " + offer.Currency);
			w.WriteString("MessageBoxDescription", offer.Description ?? "");
			w.WriteStartObject("OfferFull");
			w.WriteNumber("Id", offer.Id);
			w.WriteString("DisplayName", offer.DisplayName ?? "");
			w.WriteString("SmallIconUrl", BaseUrl + "/icon/" + offer.Id + ".png");
			w.WriteString("PurchasePrice", "Free");
			w.WriteNumber("PublisherPayoutAmount", offer.Payout);
			w.WriteString("SaveOfferClickUrl", BaseUrl + "/PublicServices/AfppApiRestV1.svc/Device/Offer/Click/Put");
			w.WriteStartArray("Currencies");
			w.WriteStartObject();
			w.WriteString("Id", offer.Currency);
			w.WriteString("ExternalCurrencyId", offer.Currency);
			w.WriteString("DisplayName", offer.Currency);
			w.WriteNumber("DevicePayoutAmount", offer.Payout);
			w.WriteBoolean("IsDefault", true);
			w.WriteEndObject();
			w.WriteEndArray();
			w.WriteEndObject();
		});
	}

	byte[] Click(string body)
	{
		string sessionId = null;
		int offerId = 0;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(body))
			{
				JsonElement root = doc.RootElement;
				JsonElement session, id, offer;
				if (root.TryGetProperty("Session", out session) && session.ValueKind == JsonValueKind.Object
					&& session.TryGetProperty("SessionId", out id) && id.ValueKind == JsonValueKind.String)
					sessionId = id.GetString();
				if (root.TryGetProperty("OfferId", out offer) && offer.ValueKind == JsonValueKind.Number)
					offer.TryGetInt32(out offerId);
			}
		}
		catch (JsonException)
		{
		}

		string message = null;
		Offer found = null;
		lock (Offers)
		{
			found = Offers.Find(o => o.Id == offerId);
			bool known;
			lock (m_Lock) known = sessionId != null && m_Devices.ContainsKey(sessionId);
			if (!known) message = "Session is not valid";
			else if (found == null || !found.Available) message = "Offer is no longer available";
			else Credit(sessionId, found.Payout, found.Currency);
		}

		return Write(w =>
		{
			w.WriteStartArray("Messages");
			if (message != null) w.WriteStringValue(message);
			w.WriteEndArray();
			w.WriteString("RedirectUrl", message == null ? found.RedirectUrl ?? "" : "");
			w.WriteString("VideoUrl", "");
			w.WriteString("ActionUrl", "");
			w.WriteStartArray("Log");
			w.WriteStringValue(message == null ? "click recorded" : "click rejected");
			w.WriteEndArray();
		});
	}

	static byte[] Write(Action<Utf8JsonWriter> writeMembers)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
			{
				writer.WriteStartObject();
				writeMembers(writer);
				writer.WriteEndObject();
			}
			return stream.ToArray();
		}
	}

	static void Reply(HttpListenerContext context, int status, string contentType, byte[] body)
	{
		HttpListenerResponse response = context.Response;
		response.StatusCode = status;
		response.ContentType = contentType;
		response.ContentLength64 = body.Length;
		response.OutputStream.Write(body, 0, body.Length);
		response.Close();
	}

	// A 4x4 orange RGBA PNG: signature, IHDR, IDAT (zlib), IEND, each chunk with its CRC-32.
	static byte[] BuildIcon()
	{
		const int size = 4;
		MemoryStream pixels = new MemoryStream();
		for (int y = 0; y < size; y++)
		{
			pixels.WriteByte(0); // filter type: none
			for (int x = 0; x < size; x++) pixels.Write(new byte[] { 255, 140, 0, 255 }, 0, 4);
		}
		MemoryStream compressed = new MemoryStream();
		using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true)) pixels.WriteTo(zlib);

		MemoryStream png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
		byte[] header = new byte[13];
		WriteBigEndian(header, 0, size);
		WriteBigEndian(header, 4, size);
		header[8] = 8; // bit depth
		header[9] = 6; // colour type: RGBA
		WriteChunk(png, "IHDR", header);
		WriteChunk(png, "IDAT", compressed.ToArray());
		WriteChunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void WriteChunk(Stream stream, string type, byte[] data)
	{
		byte[] chunk = new byte[12 + data.Length];
		WriteBigEndian(chunk, 0, data.Length);
		Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
		Buffer.BlockCopy(data, 0, chunk, 8, data.Length);
		uint crc = 0xFFFFFFFF;
		for (int i = 4; i < 8 + data.Length; i++)
		{
			crc ^= chunk[i];
			for (int bit = 0; bit < 8; bit++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
		}
		WriteBigEndian(chunk, 8 + data.Length, (int)~crc);
		stream.Write(chunk, 0, chunk.Length);
	}

	static void WriteBigEndian(byte[] buffer, int offset, int value)
	{
		buffer[offset] = (byte)(value >> 24);
		buffer[offset + 1] = (byte)(value >> 16);
		buffer[offset + 2] = (byte)(value >> 8);
		buffer[offset + 3] = (byte)value;
	}
}
