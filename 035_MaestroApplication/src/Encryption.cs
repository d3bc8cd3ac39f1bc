/*
 * Encrypt turns a string into Base64 ciphertext and Decrypt turns such text back into the original
 * string. Both derive the same Rijndael key in CBC mode from the fixed passphrase, salt, hash name
 * and iteration count below, and use the fixed initialization vector. A value only decrypts if
 * both calls see identical constants. Neither method throws for non-null input. Empty input and
 * any failure return the input unchanged, with the failure message written to Trace, so a caller
 * cannot tell a failed call from a value that simply passed through.
 */
namespace Maestro.Application
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Store secrets encrypted.
    /// <remarks>IMPORTANT:  This is only meant to prevent users from unintentionally viewing the content.  It is not meant for secure encryption.</remarks>
    /// </summary>
    static class Encryption
    {
        /// <summary>
        /// Salt, passphrase, hash name and iteration count together fix the derived key; changing
        /// any of them makes stored ciphertext fail to decrypt, so Decrypt hands it back unchanged.
        /// </summary>
        const string saltValue = "SALT_PLACEHOLDER";
        const string passPhrase = "PASSPHRASE_PLACEHOLDER";

        const string hash = "SHA1";

        // must be 16 bytes
        const string initVector = "IV_PLACEHOLDER__";

        // can be 192 or 128
        const int keySize = 256;

        const int iterations = 2;

        internal static string Encrypt(string data)
        {
            // Empty input comes back unchanged; a null argument throws here, because this check
            // sits outside the try.
            if (data.Length == 0)
            {
                return data;
            }

            try
            {
                byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
                byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);
                byte[] dataBytes = Encoding.UTF8.GetBytes(data);
                PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, saltValueBytes, hash, iterations);
                // 256 / 8 gives the 32 key bytes that the 256-bit key size needs.
                byte[] keyBytes = password.GetBytes(keySize / 8);
                RijndaelManaged symmetricKey = new RijndaelManaged();
                symmetricKey.Mode = CipherMode.CBC;
                ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);
                MemoryStream memoryStream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
                cryptoStream.Write(dataBytes, 0, dataBytes.Length);
                cryptoStream.FlushFinalBlock();
                byte[] cipherTextBytes = memoryStream.ToArray();
                memoryStream.Close();
                cryptoStream.Close();
                string cipherText = Convert.ToBase64String(cipherTextBytes);

                return cipherText;
            }
            catch (Exception e)
            {
                Trace.TraceError(e.Message);
                // give back the original if unable to encrypt
                return data;
            }
        }

        internal static string Decrypt(string data)
        {
            if (data.Length == 0)
            {
                return data;
            }

            try
            {
                byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
                byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);
                // Text that is not Base64, such as a value stored before it was ever encrypted,
                // throws here and is returned as-is by the catch.
                byte[] cipherTextBytes = Convert.FromBase64String(data);
                PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, saltValueBytes, hash, iterations);
                byte[] keyBytes = password.GetBytes(keySize / 8);
                RijndaelManaged symmetricKey = new RijndaelManaged();
                symmetricKey.Mode = CipherMode.CBC;
                ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
                MemoryStream memoryStream = new MemoryStream(cipherTextBytes);
                CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
                // Padded ciphertext is never shorter than its plaintext, so a buffer of that
                // length is large enough; only decryptedByteCount bytes are decoded, which leaves
                // out the unused tail.
                byte[] dataBytes = new byte[cipherTextBytes.Length];
                int decryptedByteCount = cryptoStream.Read(dataBytes, 0, dataBytes.Length);
                memoryStream.Close();
                cryptoStream.Close();
                string plainText = Encoding.UTF8.GetString(dataBytes, 0, decryptedByteCount);

                return plainText;
            }
            catch (Exception e)
            {
                Trace.TraceError(e.Message);
                // give back the original if unable to decrypt (possibly not encrypted)
                return data;
            }
        }
    }
}
