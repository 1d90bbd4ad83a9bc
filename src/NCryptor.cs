using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public static class NCryptor
{
	//One-way hash of the text (SHA-1, lowercase hex)
	public static string Crypt(string _text)
	{
		byte[] hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(_text));
		StringBuilder result = new StringBuilder();
		foreach(byte b in hash)
		{
			result.Append(b.ToString("x2"));
		}
		return result.ToString();
	}
}
