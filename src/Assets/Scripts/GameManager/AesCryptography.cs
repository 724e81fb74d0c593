/*
 * Encrypt outputs the AES-CBC ciphertext followed by a 32-byte HMAC-SHA256 of that ciphertext;
 * Decrypt checks the tag in constant time before decrypting and turns every failure into a
 * FormatException.
 */
using System;
using System.Security.Cryptography;
using System.Text;

// セーブデータの暗号化。AES(CBC)で暗号化し、改変チェック用にHMAC-SHA256を後ろに付ける
public class AesCryptography
{
	private readonly byte[] AesKey = Encoding.ASCII.GetBytes("Sg3RaltedexSaveDataAesKey0123456");
	private readonly byte[] AesIV = Encoding.ASCII.GetBytes("Sg3SaveDataIV016");
	private readonly byte[] HmacKey = Encoding.ASCII.GetBytes("Sg3RaltedexSaveDataHmacKey");

	private const int HashLen = 32;

	public byte[] Encrypt(byte[] data)
	{
		byte[] enc;
		using (Aes aes = Aes.Create()) {
			aes.Key = AesKey;
			enc = aes.EncryptCbc(data, AesIV);
		}
		// For 20 bytes of data the padded ciphertext is 32 bytes, so the result is 64.
		byte[] ret = new byte[enc.Length + HashLen];
		enc.CopyTo(ret, 0);
		HMACSHA256.HashData(HmacKey, enc).CopyTo(ret, enc.Length);
		return ret;
	}

	// 改変・途中切れ・空のデータは FormatException
	public byte[] Decrypt(byte[] data)
	{
		// 48 bytes is the smallest valid input: one padded 16-byte block plus the tag, since even
		// empty data encrypts to one block.
		if (data == null || data.Length < HashLen + 16) {
			throw new FormatException("データが短すぎます");
		}
		ReadOnlySpan<byte> enc = data.AsSpan(0, data.Length - HashLen);
		if (!CryptographicOperations.FixedTimeEquals(HMACSHA256.HashData(HmacKey, enc), data.AsSpan(enc.Length))) {
			throw new FormatException("データが改変されています");
		}
		try {
			using (Aes aes = Aes.Create()) {
				aes.Key = AesKey;
				return aes.DecryptCbc(enc, AesIV);
			}
		} catch (CryptographicException e) {
			throw new FormatException(e.Message, e);
		}
	}
}
