/*
 * Decodes Base64 ciphertext, decrypts it with AES in ECB mode and PKCS7 padding, reads the bytes
 * as UTF-8, then trims trailing characters whose count comes from the final character.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

//AES ECB解密
public class Dercryption {
	private static readonly string password = "YOUR_AES_KEY_16B";
	
	public static string Decrypt(string toDecrypt)
	{
		//SET ECB MODE
		byte[] keyArray = System.Text.Encoding.UTF8.GetBytes(password);
		byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		
		ICryptoTransform cTransform = rDel.CreateDecryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

		string str = System.Text.Encoding.UTF8.GetString(resultArray);

		int length = str.Length-1;
		string paddingCount = str.ToString().Substring(length, 1);
		byte[] ascByte = System.Text.Encoding.ASCII.GetBytes(paddingCount);
		// For example, text that ends in a character with code 3 loses its last three characters,
		// and a code larger than the text's length throws.
		int cutLength = (int)ascByte[0];
		string resultStr = str.Substring(0, str.Length - cutLength);

		return resultStr;
	}
}
