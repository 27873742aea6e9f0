// Stand-in for the SimpleJSON library's JSONNode base class; writing is done by System.Text.Json.
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
	public abstract class JSONNode
	{
		// Reading a child of a node that has none gives a detached missing node (reads as null/0/false).
		public virtual JSONNode this[string key] { get { return new JSONLazy(null, key); } set { } }
		public virtual string Value { get { return ""; } }

		public virtual int AsInt
		{
			get { int v; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; }
			set { }
		}

		public virtual float AsFloat
		{
			get { float v; return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f; }
		}

		public virtual bool AsBool
		{
			get { bool v; return bool.TryParse(Value, out v) && v; }
		}

		internal abstract void WriteTo(Utf8JsonWriter writer);

		public override string ToString()
		{
			// Relaxed escaping: only quotes, backslashes and control characters are escaped, as in SimpleJSON.
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				{
					WriteTo(writer);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		public static implicit operator JSONNode(string s)
		{
			return new JSONData(s);
		}

		public static implicit operator string(JSONNode node)
		{
			return node == null ? null : node.Value;
		}
	}
}
