/*
 * Encrypts a password into OpenSSL's salted base64 text and reads such text back. Both directions
 * get the AES key and IV from deriveKeyAndIV, which mixes Config.ENCRYPTION_KEY with the 8-byte
 * salt, so text decrypts only under the passphrase it was written with. The salt travels inside
 * the output, so OpenSSLDecrypt needs nothing but the encrypted string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SelviNia
{
	/// <summary>
	/// Password encryption in OpenSSL's salted format: "Salted__", 8 bytes of salt, then AES-256-CBC,
	/// key and IV from the passphrase by MD5 (EVP_BytesToKey), all in base64 of 64-character lines.
	/// openssl enc -aes-256-cbc -md md5 -a -d reads what OpenSSLEncrypt writes.
	/// </summary>
	public class Converter
	{
		public static string OpenSSLEncrypt(string plainText)
		{
			byte[] salt = new byte[8];
			// A fresh random salt on each call makes the same password encrypt to different text
			// every time. OpenSSLDecrypt reads the salt back from bytes 8 to 15.
			RandomNumberGenerator.Fill(salt);
			byte[] key, iv;
			deriveKeyAndIV(salt, out key, out iv);
			byte[] cipher;
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				aes.IV = iv;
				byte[] plain = Encoding.UTF8.GetBytes(plainText);
				// Aes.Create defaults to CBC with PKCS7 padding, so the cipher is rounded up to
				// whole 16-byte blocks. For example, 10 plaintext bytes give 16 cipher bytes, and
				// 16 plaintext bytes give 32.
				cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
			}
			MemoryStream output = new MemoryStream();
			output.Write(Encoding.ASCII.GetBytes("Salted__"), 0, 8);
			output.Write(salt, 0, 8);
			output.Write(cipher, 0, cipher.Length);
			string encoded = Convert.ToBase64String(output.ToArray());
			StringBuilder lines = new StringBuilder();
			// For example, 8 magic + 8 salt + 48 cipher bytes = 64 bytes, which is 88 base64
			// characters, so it is written as one line of 64 and one of 24. Any output of 48 bytes
			// or fewer stays on one line.
			for(int i = 0; i < encoded.Length; i += 64)
			{
				if(i > 0)
					lines.Append('\n');
				lines.Append(encoded.Substring(i, Math.Min(64, encoded.Length - i)));
			}
			return lines.ToString();
		}

		public static string OpenSSLDecrypt(string encrypted)
		{
			// Convert.FromBase64String skips whitespace, so the line breaks written by
			// OpenSSLEncrypt need no removal.
			byte[] data = Convert.FromBase64String(encrypted);
			byte[] salt = new byte[8];
			Array.Copy(data, 8, salt, 0, 8);
			byte[] key, iv;
			deriveKeyAndIV(salt, out key, out iv);
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				aes.IV = iv;
				// The cipher begins at offset 16, after the 8-byte "Salted__" and the 8-byte salt.
				byte[] plain = aes.CreateDecryptor().TransformFinalBlock(data, 16, data.Length - 16);
				return Encoding.UTF8.GetString(plain);
			}
		}

		private static void deriveKeyAndIV(byte[] salt, out byte[] key, out byte[] iv)
		{
			byte[] pass = Encoding.UTF8.GetBytes(Config.ENCRYPTION_KEY);
			byte[] derived = new byte[48];
			byte[] block = new byte[0];
			using (MD5 md5 = MD5.Create())
			{
				// There are three MD5 rounds of 16 bytes each. Each round hashes the previous
				// block, then the passphrase, then the salt, and the first round has no previous
				// block. Rounds one and two give the 32-byte key, and round three gives the IV.
				for(int done = 0; done < 48; done += 16)
				{
					byte[] input = new byte[block.Length + pass.Length + salt.Length];
					block.CopyTo(input, 0);
					pass.CopyTo(input, block.Length);
					salt.CopyTo(input, block.Length + pass.Length);
					block = md5.ComputeHash(input);
					block.CopyTo(derived, done);
				}
			}
			key = new byte[32];
			iv = new byte[16];
			Array.Copy(derived, 0, key, 0, 32);
			Array.Copy(derived, 32, iv, 0, 16);
		}
	}
}
