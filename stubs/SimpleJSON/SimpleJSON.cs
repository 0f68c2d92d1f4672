// Stand-in for the SimpleJSON plug-in, which no package registry serves: own code with only the
// members that LevelManager and MissionManager call. Parse reads JSON; ToString writes JSON that
// Parse reads back (every value as a string, as MissionManager writes them).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SimpleJSON
{
	// A value: a string, or the text of a number, true or false. A missing key or index, and JSON's
	// null, give a node with no value, which equals null and has no items.
	public class JSONNode
	{
		readonly string value;

		public JSONNode(string value = null)
		{
			this.value = value;
		}

		public virtual JSONNode this[string key]
		{
			get { return new JSONNode(); }
			// Setting a key on a node that is not an object throws here, while SimpleJSON's own
			// base node ignores the set.
			set { throw new InvalidOperationException("not a JSON object"); }
		}

		public virtual JSONNode this[int index]
		{
			get { return new JSONNode(); }
		}

		public virtual int Count
		{
			get { return 0; }
		}

		public int AsInt
		{
			get
			{
				int result;
				int.TryParse(value, out result);
				return result;
			}
		}

		public bool AsBool
		{
			get
			{
				// Text other than true or false gives false here, while SimpleJSON's AsBool gives
				// true for any non-empty text it cannot parse.
				bool result;
				bool.TryParse(value, out result);
				return result;
			}
		}

		public JSONArray AsArray
		{
			get { return this as JSONArray; }
		}

		public JSONClass AsObject
		{
			get { return this as JSONClass; }
		}

		public static implicit operator string(JSONNode node)
		{
			return node == null ? null : node.value;
		}

		public static implicit operator JSONNode(string value)
		{
			return new JSONNode(value);
		}

		public static bool operator ==(JSONNode node, object other)
		{
			if (other == null)
				return ReferenceEquals(node, null) || (node.value == null && node.GetType() == typeof(JSONNode));
			return ReferenceEquals(node, other);
		}

		public static bool operator !=(JSONNode node, object other)
		{
			return !(node == other);
		}

		public override bool Equals(object other)
		{
			return this == other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			if (value == null)
				return "null";
			var text = new StringBuilder("\"");
			foreach (var c in value)
			{
				if (c == '"' || c == '\\')
					text.Append('\\').Append(c);
				else if (c < ' ')
					text.Append("\\u").Append(((int) c).ToString("x4"));
				else
					text.Append(c);
			}
			return text.Append('"').ToString();
		}
	}

	public class JSONArray : JSONNode
	{
		readonly List<JSONNode> items = new List<JSONNode>();

		public override JSONNode this[int index]
		{
			get { return index >= 0 && index < items.Count ? items[index] : new JSONNode(); }
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public void Add(JSONNode item)
		{
			items.Add(item);
		}

		public override string ToString()
		{
			return "[" + string.Join(",", items) + "]";
		}
	}

	public class JSONClass : JSONNode
	{
		readonly List<KeyValuePair<string, JSONNode>> items = new List<KeyValuePair<string, JSONNode>>();

		public override JSONNode this[string key]
		{
			get { return items.Where(item => item.Key == key).Select(item => item.Value).FirstOrDefault() ?? new JSONNode(); }
			set
			{
				items.RemoveAll(item => item.Key == key);
				items.Add(new KeyValuePair<string, JSONNode>(key, value));
			}
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override string ToString()
		{
			return "{" + string.Join(",", items.Select(item => new JSONNode(item.Key).ToString() + ":" + item.Value.ToString())) + "}";
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			int i = 0;
			var node = ParseValue(text, ref i);
			SkipSpace(text, ref i);
			if (i < text.Length)
				throw new FormatException("JSON: unexpected '" + text[i] + "' at " + i);
			return node;
		}

		static void SkipSpace(string text, ref int i)
		{
			while (i < text.Length && char.IsWhiteSpace(text[i]))
				i++;
		}

		static char Read(string text, ref int i)
		{
			SkipSpace(text, ref i);
			if (i >= text.Length)
				throw new FormatException("JSON: unexpected end");
			return text[i++];
		}

		static JSONNode ParseValue(string text, ref int i)
		{
			char c = Read(text, ref i);
			if (c == '"')
				return new JSONNode(ParseString(text, ref i));
			if (c == '[' || c == '{')
			{
				var array = new JSONArray();
				var obj = new JSONClass();
				char close = c == '[' ? ']' : '}';
				SkipSpace(text, ref i);
				if (i < text.Length && text[i] == close)
				{
					i++;
				}
				else
				{
					do
					{
						if (c == '[')
						{
							array.Add(ParseValue(text, ref i));
							continue;
						}
						if (Read(text, ref i) != '"')
							throw new FormatException("JSON: a key is expected at " + (i - 1));
						var key = ParseString(text, ref i);
						if (Read(text, ref i) != ':')
							throw new FormatException("JSON: ':' is expected at " + (i - 1));
						obj[key] = ParseValue(text, ref i);
					} while (Separator(text, ref i, close));
				}
				return c == '[' ? array : obj;
			}
			int start = --i;
			while (i < text.Length && ",]}".IndexOf(text[i]) < 0 && !char.IsWhiteSpace(text[i]))
				i++;
			var word = text.Substring(start, i - start);
			double number;
			if (word != "true" && word != "false" && word != "null" && !double.TryParse(word, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
				throw new FormatException("JSON: unexpected '" + word + "' at " + start);
			return new JSONNode(word == "null" ? null : word);
		}

		static bool Separator(string text, ref int i, char close)
		{
			char c = Read(text, ref i);
			if (c != ',' && c != close)
				throw new FormatException("JSON: ',' or '" + close + "' is expected at " + (i - 1));
			return c == ',';
		}

		static string ParseString(string text, ref int i)
		{
			var result = new StringBuilder();
			while (true)
			{
				if (i >= text.Length)
					throw new FormatException("JSON: unterminated string");
				char c = text[i++];
				if (c == '"')
					return result.ToString();
				if (c != '\\')
				{
					result.Append(c);
					continue;
				}
				c = text[i++];
				if (c == 'u')
				{
					result.Append((char) Convert.ToInt32(text.Substring(i, 4), 16));
					i += 4;
				}
				else
					result.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c == 'r' ? '\r' : c == 'b' ? '\b' : c == 'f' ? '\f' : c);
			}
		}
	}
}
