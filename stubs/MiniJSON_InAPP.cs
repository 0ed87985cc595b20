// Stand-in for the MiniJSON decoder bundled with the billing plug-in: hands on to System.Text.Json.
using System.Collections;
using System.Linq;
using System.Text.Json;

public static class MiniJSON_InAPP
{
	/// <summary>Objects as Hashtables, arrays as ArrayLists, numbers as doubles; null for text that is not JSON.</summary>
	public static object jsonDecode(string json)
	{
		try
		{
			using (JsonDocument document = JsonDocument.Parse(json)) return Convert(document.RootElement);
		}
		catch (JsonException) { return null; }
	}

	private static object Convert(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				var table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Convert(p.Value);
				return table;
			case JsonValueKind.Array: return new ArrayList(e.EnumerateArray().Select(Convert).ToList());
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
