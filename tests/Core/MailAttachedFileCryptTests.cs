/*
 * Checks the decryption of mail attachments whose names carry the _OLMENC mark. The constructor
 * builds a small wave-like byte array, and the Encrypt helper enciphers it with RC4 keyed from the
 * password's MD5. Each test writes the ciphertext to its own file. The tests then expect Decrypt
 * to restore the original bytes beside the source, to refuse a wrong password without writing
 * anything, and to replace an existing target when asked.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DSS.WorkflowLib;
using Xunit;
using ResultCode = DSS.FileOperationLib.ResultCode;

namespace DSSSuite.Tests.Core
{
	/// <summary>Decryption of a mail attachment ("name_OLMENC.wav"): RC4 keyed from the MD5 of the password.</summary>
	public class MailAttachedFileCryptTests : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), "dss-core-" + Guid.NewGuid().ToString("N"));
		readonly byte[] wave;

		public MailAttachedFileCryptTests()
		{
			Directory.CreateDirectory(dir);
			// The RIFF/WAVE prefix is followed by 3000 bytes of (i*7) mod 256: 0, 7, 14, and so
			// on; at i = 37, 259 wraps to 3. Because the content is known, the decrypted output
			// can be compared byte for byte.
			var bytes = Encoding.ASCII.GetBytes("RIFF\0\0\0\0WAVEfmt ").ToList();
			for (int i = 0; i < 3000; i++)
				bytes.Add((byte)(i * 7));
			wave = bytes.ToArray();
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		/// <summary>What the sender's CryptoAPI Base provider writes: RC4 with the first 5 MD5 bytes and 11 zero bytes of salt.</summary>
		static byte[] Encrypt(byte[] data, string password)
		{
			byte[] key = new byte[16];
			// The key schedule below indexes the key with i % 16, so all 16 key bytes take part in
			// the swaps, not just the five copied here.
			Array.Copy(MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(password)), key, 5);
			byte[] s = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
			// RC4 key scheduling: s starts as 0..255, and each s[i] is swapped with s[j], where j
			// accumulates s[i] and the key byte. Masking with 255 keeps both indexes inside the
			// table.
			for (int i = 0, j = 0; i < 256; i++)
			{
				j = (j + s[i] + key[i % 16]) & 255;
				byte t = s[i]; s[i] = s[j]; s[j] = t;
			}
			byte[] output = new byte[data.Length];
			// RC4 output: i and j restart at zero, each step swaps two entries and XORs one data
			// byte with the entry they select. Running this again with the same password therefore
			// gives back the input.
			for (int n = 0, i = 0, j = 0; n < data.Length; n++)
			{
				i = (i + 1) & 255;
				j = (j + s[i]) & 255;
				byte t = s[i]; s[i] = s[j]; s[j] = t;
				output[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 255]);
			}
			return output;
		}

		[Fact]
		public void AttachmentIsDecryptedBesideItWithoutTheMark()
		{
			string source = Path.Combine(dir, "rec0001_OLMENC.wav");
			File.WriteAllBytes(source, Encrypt(wave, "secret"));
			var crypt = new MailAttachedFileCrypt();
			Assert.True(crypt.IsOLMENC(source));

			string dest = null;
			// Given a null dest, Decrypt fills it in: the same folder, with the _OLMENC mark
			// dropped from the name.
			Assert.Equal(ResultCode.SUCCESS, crypt.Decrypt(ref dest, source, "secret"));
			Assert.Equal(Path.Combine(dir, "rec0001.wav"), dest);
			Assert.Equal(wave, File.ReadAllBytes(dest));
		}

		[Fact]
		public void WrongPasswordFailsAndLeavesNoFile()
		{
			string source = Path.Combine(dir, "rec0002_OLMENC.wav");
			File.WriteAllBytes(source, Encrypt(wave, "secret"));

			string dest = null;
			Assert.Equal(ResultCode.AuthenticationFailed, new MailAttachedFileCrypt().Decrypt(ref dest, source, "other"));
			// A wrong password yields AuthenticationFailed, and nothing appears at the path the
			// mark-free name would have.
			Assert.False(File.Exists(Path.Combine(dir, "rec0002.wav")));
		}

		[Fact]
		public void OverwriteReplacesAnExistingDecryptedFile()
		{
			string source = Path.Combine(dir, "rec0003_OLMENC.wav");
			File.WriteAllBytes(source, Encrypt(wave, "secret"));
			string dest = Path.Combine(dir, "rec0003.wav");
			File.WriteAllBytes(dest, new byte[] { 1, 2, 3 });

			// Here dest is passed already filled in, and the fourth argument allows the three-byte
			// file already there to be replaced by the full decrypted data.
			Assert.Equal(ResultCode.SUCCESS, new MailAttachedFileCrypt().Decrypt(ref dest, source, "secret", true));
			Assert.Equal(wave, File.ReadAllBytes(dest));
		}
	}
}
