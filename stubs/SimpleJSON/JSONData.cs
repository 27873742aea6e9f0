// Stand-in for the SimpleJSON library's value node: a string, number, true/false or null.
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONData : JSONNode
	{
		public enum Kind { String, Number, Bool, Null }

		readonly string m_Value;
		readonly Kind m_Kind;

		public JSONData(string value) : this(value, value == null ? Kind.Null : Kind.String) { }

		public JSONData(string value, Kind kind)
		{
			m_Value = value;
			m_Kind = kind;
		}

		public override string Value { get { return m_Value; } }

		internal override void WriteTo(Utf8JsonWriter writer)
		{
			switch (m_Kind)
			{
				case Kind.String: writer.WriteStringValue(m_Value); break;
				case Kind.Number: writer.WriteRawValue(m_Value); break;
				case Kind.Bool: writer.WriteBooleanValue(m_Value == "true"); break;
				default: writer.WriteNullValue(); break;
			}
		}
	}
}
