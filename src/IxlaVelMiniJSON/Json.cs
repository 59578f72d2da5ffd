/*
 * Turns JSON text into plain .NET values: Deserialize parses with System.Text.Json, and ToObject
 * recursively maps each element to a dictionary, list or scalar.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Text.Json;

#endregion

namespace IxlaVelMiniJSON
{
	public static class Json
	{
		/// <summary>
		/// JSON text to Dictionary&lt;string, object&gt; / List&lt;object&gt; / string / long / double /
		/// bool / null. Returns null when the text is not JSON.
		/// </summary>
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					// ToObject copies everything out before the document is disposed, so the
					// result outlives it.
					return ToObject(document.RootElement);
				}
			}
			catch (JsonException)
			{
				// Malformed text gives null, the same as a JSON literal null.
				return null;
			}
		}

		private static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> table = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						// A repeated key keeps its last value, since the indexer overwrites.
						table[property.Name] = ToObject(property.Value);
					}
					return table;
				case JsonValueKind.Array:
					List<object> array = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
					{
						array.Add(ToObject(item));
					}
					return array;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long number;
					// Whole numbers within long range return as long, e.g. 42; 1.5 or 1e30 fall
					// back to double.
					if (element.TryGetInt64(out number))
					{
						return number;
					}
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
