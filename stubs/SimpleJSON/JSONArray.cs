// Stand-in for the SimpleJSON library's JSONArray: a JSON array.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONArray : JSONNode
	{
		readonly List<JSONNode> m_Items = new List<JSONNode>();

		public JSONNode this[int index]
		{
			get { return index >= 0 && index < m_Items.Count ? m_Items[index] : new JSONLazy(null, null); }
		}

		public int Count { get { return m_Items.Count; } }

		/// <summary>
		/// SimpleJSON's Add is public; here only the parser can fill an array.
		/// </summary>
		internal void Add(JSONNode value) { m_Items.Add(value); }

		internal override void WriteTo(Utf8JsonWriter writer)
		{
			writer.WriteStartArray();
			foreach (JSONNode item in m_Items) item.WriteTo(writer);
			writer.WriteEndArray();
		}
	}
}
