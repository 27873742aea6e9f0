// Stand-in for the SimpleJSON library's JSONArray: a JSON array.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONArray : JSONNode
	{
		readonly List<JSONNode> m_Items = new List<JSONNode>();

		public override JSONNode this[int index]
		{
			get { return index >= 0 && index < m_Items.Count ? m_Items[index] : new JSONLazy(null, null); }
			set
			{
				// An index past the end appends, as in SimpleJSON.
				if (index >= 0 && index < m_Items.Count) m_Items[index] = value ?? new JSONData(null);
				else Add(value);
			}
		}

		// Setting by key on an array appends; the key is ignored.
		public override JSONNode this[string key]
		{
			get { return new JSONLazy(null, key); }
			set { Add(value); }
		}

		public override int Count { get { return m_Items.Count; } }

		public void Add(JSONNode value) { m_Items.Add(value ?? new JSONData(null)); }

		internal override void WriteTo(Utf8JsonWriter writer)
		{
			writer.WriteStartArray();
			foreach (JSONNode item in m_Items) item.WriteTo(writer);
			writer.WriteEndArray();
		}
	}
}
