/*
 * Encrypt XORs buff with the repeating key and appends the 16-byte MD5 hash of the result;
 * Descrypt drops those 16 bytes and XORs again, restoring the input.
 */
using System;
using System.Security.Cryptography;

class MyEncryption
{
	public static byte[] Encrypt(byte[] key, byte[] buff)
	{
		MD5CryptoServiceProvider	md5CSP = new MD5CryptoServiceProvider();
		
		//암호화 수행
		byte[]		data = new byte[buff.Length];
		Array.Copy(buff, 0, data, 0, buff.Length);
		for(int i=0; i<data.Length; i++)
			data[i] ^= key[i % key.Length];
			
		//MD5 Hash 수행
		byte[]	result = new byte[data.Length + 16];
		// A 10-byte buff yields 26 bytes.
		Array.Copy(data, 0, result, 0, data.Length);
		Array.Copy(md5CSP.ComputeHash(data), 0, result, data.Length, 16);
		return result;
	}
	
	public static byte[] Descrypt(byte[] key, byte[] buff)
	{
		//복호화 수행
		byte[]		data = new byte[buff.Length - 16];
		Array.Copy(buff, 0, data, 0, data.Length);
		for(int i=0; i<data.Length; i++)
			data[i] ^= key[i % key.Length];
			
		return data;
	}
}
