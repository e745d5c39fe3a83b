// Stand-in for SimpleJSON: JSONNode reads a JSON text through System.Text.Json. A missing key or
// index gives an empty node (Value "", Count 0) rather than an exception, so lookups chain.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		// default(JsonElement) (ValueKind Undefined) is the empty node of a missing key.
		private JsonElement element;

		private JSONNode(JsonElement element)
		{
			this.element = element;
		}

		public static JSONNode Parse(string aJSON)
		{
			using (JsonDocument document = JsonDocument.Parse(aJSON))
			{
				return new JSONNode(document.RootElement.Clone());
			}
		}

		public JSONNode this[string aKey]
		{
			get
			{
				JsonElement child;
				if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out child))
				{
					return new JSONNode(child);
				}
				return new JSONNode(default(JsonElement));
			}
		}

		// An array's item, or an object's value in the order written.
		public JSONNode this[int aIndex]
		{
			get
			{
				if (element.ValueKind == JsonValueKind.Array && aIndex >= 0 && aIndex < Count)
				{
					return new JSONNode(element[aIndex]);
				}
				if (element.ValueKind == JsonValueKind.Object && aIndex >= 0)
				{
					int i = 0;
					foreach (JSONNode child in Children)
					{
						if (i++ == aIndex)
						{
							return child;
						}
					}
				}
				return new JSONNode(default(JsonElement));
			}
		}

		public int Count
		{
			get
			{
				if (element.ValueKind == JsonValueKind.Array)
				{
					return element.GetArrayLength();
				}
				if (element.ValueKind == JsonValueKind.Object)
				{
					int count = 0;
					foreach (JsonProperty property in element.EnumerateObject())
					{
						count++;
					}
					return count;
				}
				return 0;
			}
		}

		public IEnumerable<JSONNode> Children
		{
			get
			{
				if (element.ValueKind == JsonValueKind.Array)
				{
					foreach (JsonElement item in element.EnumerateArray())
					{
						yield return new JSONNode(item);
					}
				}
				else if (element.ValueKind == JsonValueKind.Object)
				{
					foreach (JsonProperty property in element.EnumerateObject())
					{
						yield return new JSONNode(property.Value);
					}
				}
			}
		}

		// A string as it is, a number or true/false as written; "" for null, missing, objects and
		// arrays.
		public string Value
		{
			get
			{
				switch (element.ValueKind)
				{
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
				case JsonValueKind.True:
				case JsonValueKind.False:
					return element.GetRawText();
				default:
					return "";
				}
			}
		}

		public int AsInt
		{
			get
			{
				int v;
				return int.TryParse(Value, out v) ? v : (int)AsFloat;
			}
		}

		public float AsFloat
		{
			get
			{
				float v;
				return float.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : 0f;
			}
		}

		public bool AsBool
		{
			get
			{
				bool v;
				return bool.TryParse(Value, out v) ? v : Value == "1";
			}
		}

		public static implicit operator string(JSONNode node)
		{
			return node == null ? null : node.Value;
		}

		// The node as JSON text.
		public override string ToString()
		{
			return element.ValueKind == JsonValueKind.Undefined ? "" : element.GetRawText();
		}
	}
}
