#region Namespaces

using System;
using System.Security.Cryptography;
using System.Text;

#endregion

namespace ZalraVio.Gaming.Engine
{
	/// <summary>
	/// Save-file encryption: AES-256-CBC, key = SHA-256 of the key text, a random IV written
	/// before the cipher text, all as Base64.
	/// </summary>
	public static class Encryption
	{
		public static string Encrypt(string data, string key)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
				aes.GenerateIV();
				byte[] plain = Encoding.UTF8.GetBytes(data);
				byte[] cipher = aes.EncryptCbc(plain, aes.IV);
				byte[] output = new byte[aes.IV.Length + cipher.Length];
				Buffer.BlockCopy(aes.IV, 0, output, 0, aes.IV.Length);
				Buffer.BlockCopy(cipher, 0, output, aes.IV.Length, cipher.Length);
				return Convert.ToBase64String(output);
			}
		}

		/// <summary>
		/// Throws when the text is not Base64 or was written with another key.
		/// </summary>
		public static string Decrypt(string data, string key)
		{
			byte[] input = Convert.FromBase64String(data);
			using (Aes aes = Aes.Create())
			{
				aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
				byte[] iv = new byte[16];
				Buffer.BlockCopy(input, 0, iv, 0, iv.Length);
				byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(input, iv.Length, input.Length - iv.Length), iv);
				return Encoding.UTF8.GetString(plain);
			}
		}

		/// <summary>
		/// PHP's md5(): lowercase hex of the MD5 of the UTF-8 text.
		/// </summary>
		public static string PHPMd5Sum(string data)
		{
			return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(data)));
		}
	}
}
