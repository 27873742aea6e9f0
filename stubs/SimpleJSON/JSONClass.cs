// Stand-in for the SimpleJSON library's JSONClass: a JSON object with its keys kept in order.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONClass : JSONNode
	{
		readonly OrderedDictionary<string, JSONNode> m_Items = new OrderedDictionary<string, JSONNode>();

		public override JSONNode this[string key]
		{
			get { JSONNode node; return m_Items.TryGetValue(key, out node) ? node : new JSONLazy(this, key); }
			set { m_Items[key] = value ?? new JSONData(null); }
		}

		internal override void WriteTo(Utf8JsonWriter writer)
		{
			writer.WriteStartObject();
			foreach (KeyValuePair<string, JSONNode> item in m_Items)
			{
				writer.WritePropertyName(item.Key);
				item.Value.WriteTo(writer);
			}
			writer.WriteEndObject();
		}
	}
}
