using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public class HashUtil
{
	// MD5 of the text's UTF-8 bytes, as lower-case hexadecimal (two digits a byte).
	public static string Md5Sum(string strToEncrypt)
	{
		byte[] hashBytes;
		using (MD5 md5 = MD5.Create())
		{
			hashBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(strToEncrypt));
		}

		StringBuilder hash = new StringBuilder(hashBytes.Length * 2);
		foreach (byte b in hashBytes)
		{
			hash.Append(b.ToString("x2"));
		}
		return hash.ToString();
	}
}
