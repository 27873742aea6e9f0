// Stand-in for the SimpleJSON library's "lazy creator" node, returned for a missing key.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	// Reads as null/0/false; setting AsInt on it adds that number to its parent object.
	internal class JSONLazy : JSONNode
	{
		readonly JSONClass m_Parent;
		readonly string m_Key;

		public JSONLazy(JSONClass parent, string key)
		{
			m_Parent = parent;
			m_Key = key;
		}

		public override string Value { get { return null; } }

		public override int AsInt
		{
			set { if (m_Parent != null) m_Parent[m_Key] = new JSONData(value.ToString(CultureInfo.InvariantCulture), JSONData.Kind.Number); }
		}

		internal override void WriteTo(Utf8JsonWriter writer) { writer.WriteNullValue(); }
	}
}
