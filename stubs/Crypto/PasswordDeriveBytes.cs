// Stand-in for PasswordDeriveBytes.CryptDeriveKey (CryptoAPI), which Mono does not support: 020 Cryptogram's calls land here; the framework's own class serves where it can.
using System;
using System.Security.Cryptography;
using System.Text;

namespace OptionManagement
{
	public class PasswordDeriveBytes
	{
		private readonly string password;
		private readonly byte[] salt;

		public PasswordDeriveBytes(string strPassword, byte[] rgbSalt)
		{
			password = strPassword;
			salt = rgbSalt;
		}

		/// <summary>
		/// The CryptoAPI derivation: the password's UTF-8 bytes are hashed once; a key no longer than the hash is
		/// its first keySize/8 bytes.
		/// </summary>
		public byte[] CryptDeriveKey(string algname, string alghashname, int keySize, byte[] rgbIV)
		{
			try
			{
				return new System.Security.Cryptography.PasswordDeriveBytes(password, salt).CryptDeriveKey(algname, alghashname, keySize, rgbIV);
			}
			catch (NotSupportedException)
			{
			}
			using (HashAlgorithm hash = HashAlgorithm.Create(alghashname))
			{
				byte[] digest = hash.ComputeHash(new UTF8Encoding(false).GetBytes(password));
				int length = keySize / 8;
				if (length <= 0 || length > digest.Length)
				{
					throw new CryptographicException("key size " + keySize + " is longer than the " + alghashname + " hash");
				}
				byte[] key = new byte[length];
				Array.Copy(digest, key, length);
				return key;
			}
		}
	}
}
