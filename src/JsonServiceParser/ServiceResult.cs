#region Namespaces

using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;

#endregion

namespace JsonServiceParser
{
	public class ServiceResult
	{
		/// <summary>
		/// GETs the url and reads a flat JSON object into strings (numbers and other values as
		/// their JSON text, null as ""). Any failure gives an empty dictionary.
		/// </summary>
		public static IDictionary<string, string> GetData(string url, int timeoutMs)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			try
			{
				string body;
				using (HttpClient client = new HttpClient())
				{
					client.Timeout = TimeSpan.FromMilliseconds(timeoutMs);
					body = client.GetStringAsync(url).GetAwaiter().GetResult();
				}
				using (JsonDocument document = JsonDocument.Parse(body))
				{
					if (document.RootElement.ValueKind == JsonValueKind.Object)
					{
						foreach (JsonProperty property in document.RootElement.EnumerateObject())
						{
							switch (property.Value.ValueKind)
							{
								case JsonValueKind.String:
									result[property.Name] = property.Value.GetString();
									break;
								case JsonValueKind.Null:
									result[property.Name] = string.Empty;
									break;
								default:
									result[property.Name] = property.Value.GetRawText();
									break;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				MyDebug.Log("ServiceResult::GetData => " + e.Message);
			}
			return result;
		}
	}
}
