// Stand-in for the game's ad-config server (not on this machine): serves adconfig.json, plain
// placeholder ids and settings, as the JSON AdIDManager reads, each id encoded for the code that reads it.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

public sealed partial class GameServer
{
	/// <summary>The path AdIDManager.APIKEY points at.</summary>
	public const string AdConfigPath = "/adconfig";

	// The AES-ECB key both readers of the ids decrypt with.
	static readonly byte[] AdKey = Encoding.UTF8.GetBytes("YOUR_AES_KEY_16B");

	partial void AddAdConfigRoutes()
	{
		// The data file is read on each request, so an edit of it takes effect at the game's next start.
		Routes[AdConfigPath] = query =>
		{
			JsonNode config = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "adconfig.json")));
			// Dercryption.Decrypt strips a padding of its own after the cipher's: these ids are padded twice.
			EncodeAdIds(config["AdmobKey"], true);
			// AdIDManager.Decrypt removes the cipher's padding only.
			EncodeAdIds(config["FacebookKey"], false);
			return config.ToJsonString();
		};
	}

	static void EncodeAdIds(JsonNode section, bool padTwice)
	{
		foreach (JsonObject entry in section.AsArray())
			foreach (string field in entry.Select(pair => pair.Key).ToList())
			{
				byte[] id = Encoding.UTF8.GetBytes((string)entry[field]);
				int pad = 16 - id.Length % 16;
				if (padTwice)
					id = id.Concat(Enumerable.Repeat((byte)pad, pad)).ToArray();
				using (Aes aes = Aes.Create())
				{
					aes.Key = AdKey;
					entry[field] = Convert.ToBase64String(aes.EncryptEcb(id, PaddingMode.PKCS7));
				}
			}
	}
}
