// Stand-in for the receipt-verification server that InAppHandler posts to: it listens on 127.0.0.1 as the WWW proxy, checks the posted hash against the signed data and answers every receipt as not verified.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public sealed class ReceiptServer : IDisposable
{
	private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

	/// <summary>The value for the WWW_PROXY setting that sends requests here.</summary>
	public string Address { get; }

	public ReceiptServer()
	{
		listener.Start();
		Address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
		Task.Run(Serve);
	}

	private async Task Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			using (client) Answer(client.GetStream());
		}
	}

	private static void Answer(NetworkStream stream)
	{
		var reader = new StreamReader(stream, Encoding.ASCII);
		int length = 0;
		for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
			if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
		var body = new char[length];
		for (int read = 0; read < length;) read += reader.Read(body, read, length - read);
		byte[] answer = Encoding.UTF8.GetBytes(Verify(new string(body)));
		string head = "HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n";
		stream.Write(Encoding.ASCII.GetBytes(head));
		stream.Write(answer);
	}

	/// <summary>"002": the hash matches the signed data, but no receipt is verified here; "003": the hash does not match.</summary>
	private static string Verify(string json)
	{
		using (JsonDocument request = JsonDocument.Parse(json))
		{
			string signedData = WebUtility.UrlDecode(request.RootElement.GetProperty("signed_data").GetString());
			string hash = Convert.ToHexString(MD5.HashData(Encoding.ASCII.GetBytes(signedData)));
			bool matches = string.Equals(hash, request.RootElement.GetProperty("hash").GetString(), StringComparison.OrdinalIgnoreCase);
			return matches ? "{\"status_code\":\"002\",\"message\":\"receipt not verified\"}" : "{\"status_code\":\"003\",\"message\":\"hash does not match the signed data\"}";
		}
	}

	public void Dispose() { listener.Stop(); }
}
