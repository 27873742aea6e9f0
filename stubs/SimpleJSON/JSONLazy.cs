// Stand-in for the SimpleJSON library's "lazy creator" node, returned for a missing key.
using System.Text.Json;

namespace SimpleJSON
{
	// Reads as null/0/false; setting a value on it adds that value to its parent object.
	internal class JSONLazy : JSONNode
	{
		readonly JSONClass m_Parent;
		readonly string m_Key;

		public JSONLazy(JSONClass parent, string key)
		{
			m_Parent = parent;
			m_Key = key;
		}

		public override string Value { get { return null; } set { Set(new JSONData(value)); } }

		public override int AsInt
		{
			get { return 0; }
			set { JSONData data = new JSONData(null); data.AsInt = value; Set(data); }
		}

		public override JSONNode this[string key]
		{
			get { return new JSONLazy(null, key); }
			set { JSONClass obj = new JSONClass(); obj[key] = value; Set(obj); }
		}

		void Set(JSONNode node)
		{
			if (m_Parent != null && m_Key != null) m_Parent[m_Key] = node;
		}

		internal override void WriteTo(Utf8JsonWriter writer) { writer.WriteNullValue(); }
	}
}
