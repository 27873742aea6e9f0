// Stand-in for the SimpleJSON library's JSON entry point; parsing is done by System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		// Returns null for empty text; malformed text throws (System.Text.Json.JsonException).
		public static JSONNode Parse(string text)
		{
			if (string.IsNullOrWhiteSpace(text)) return null;
			using (JsonDocument doc = JsonDocument.Parse(text))
			{
				return Convert(doc.RootElement);
			}
		}

		static JSONNode Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					JSONClass obj = new JSONClass();
					foreach (JsonProperty p in e.EnumerateObject()) obj[p.Name] = Convert(p.Value);
					return obj;
				case JsonValueKind.Array:
					JSONArray arr = new JSONArray();
					foreach (JsonElement item in e.EnumerateArray()) arr.Add(Convert(item));
					return arr;
				case JsonValueKind.String: return new JSONData(e.GetString(), JSONData.Kind.String);
				case JsonValueKind.Number: return new JSONData(e.GetRawText(), JSONData.Kind.Number);
				case JsonValueKind.True: return new JSONData("true", JSONData.Kind.Bool);
				case JsonValueKind.False: return new JSONData("false", JSONData.Kind.Bool);
				default: return new JSONData(null, JSONData.Kind.Null);
			}
		}
	}
}
