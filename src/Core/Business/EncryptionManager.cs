/*
 * Encrypts and decrypts whole files with AES in CBC mode plus an HMAC-SHA256 tag, streaming
 * through 80 KB buffers so file size does not set memory use. Both directions pass a Base64 key
 * string to deriveKeys to get separate cipher and MAC keys. Encryption writes IV, ciphertext and
 * tag in one pass. Decryption reads the file twice: first it computes and compares the tag, then
 * it seeks back past the IV and decrypts. On any exception the partly written output is deleted
 * and false is returned.
 */
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Helpers;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GalsaVo.Core.Business
{
    /// <summary>
    /// Encrypts QVD files with the key held in EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING and decrypts
    /// them with the key of ENCRYPTED_FILE_DESTINATION_OBJECT (Base64). An encrypted file is [16-byte IV][AES-256-CBC
    /// ciphertext][HMAC-SHA256 of IV and ciphertext]; the AES and HMAC keys are derived from that key, so a wrong
    /// key fails the HMAC check and nothing is written.
    /// </summary>
    static class EncryptionManager
    {
        /// <summary>
        /// The IV is one AES block. A file shorter than IV_SIZE + TAG_SIZE (48 bytes) cannot hold
        /// this layout.
        /// </summary>
        private const int IV_SIZE = 16;
        /// <summary>
        /// Full length of an HMAC-SHA256 output, stored whole at the end of the file.
        /// </summary>
        private const int TAG_SIZE = 32;
        private const int BUFFER_SIZE = 81920;

        /// <summary>
        /// Returns 32 random bytes from the platform's cryptographic generator. Because deriveKeys
        /// decodes its key string from Base64, these bytes must be kept Base64-encoded to be used
        /// as a key.
        /// </summary>
        public static byte[] getNewEncryptionKey()
        {
            byte[] key = new byte[32];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(key);
            }
            return key;
        }

        public static bool encryptQVDFile(string name, string path, string destFolder)
        {
            // The output name is the given name plus the configured extension, placed in
            // destFolder. FileMode.Create below overwrites any file already there.
            string encryptedPath = Path.Combine(destFolder, name + Constants.QVD_ENCRYPTION_EXTENSION);
            try
            {
                byte[] encryptionKey, authenticationKey;
                // The key comes from the configured provider key string, while decryptQVDFile uses
                // ENCRYPTED_FILE_DESTINATION_OBJECT's key. A file only decrypts where both hold
                // the same Base64 value.
                deriveKeys(Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING, out encryptionKey, out authenticationKey);
                using (Aes aes = Aes.Create())
                using (HMACSHA256 hmac = new HMACSHA256(authenticationKey))
                using (FileStream input = File.OpenRead(path))
                using (FileStream output = new FileStream(encryptedPath, FileMode.Create, FileAccess.Write))
                {
                    aes.Key = encryptionKey;
                    // A new random IV for every file means encrypting the same file twice gives
                    // different bytes.
                    aes.GenerateIV();
                    output.Write(aes.IV, 0, IV_SIZE);
                    // The IV goes into the MAC before any ciphertext, the same order
                    // decryptQVDFile uses, so an altered IV also fails the tag.
                    hmac.TransformBlock(aes.IV, 0, IV_SIZE, null, 0);
                    // In read mode each Read returns ciphertext, with the default PKCS7 padding at
                    // the end. The same bytes go to the MAC and to the file.
                    using (CryptoStream cipher = new CryptoStream(input, aes.CreateEncryptor(), CryptoStreamMode.Read))
                    {
                        byte[] buffer = new byte[BUFFER_SIZE];
                        int read;
                        while ((read = cipher.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            hmac.TransformBlock(buffer, 0, read, null, 0);
                            output.Write(buffer, 0, read);
                        }
                    }
                    // The empty final block completes the MAC so hmac.Hash covers the IV and all
                    // ciphertext.
                    hmac.TransformFinalBlock(new byte[0], 0, 0);
                    output.Write(hmac.Hash, 0, TAG_SIZE);
                }
                Logger.LogInfo("Encrypted " + path + " to " + encryptedPath);
                return true;
            }
            catch (Exception ex)
            {
                // Removes any partial output, so a failed run leaves no file beside real output.
                if (File.Exists(encryptedPath))
                    File.Delete(encryptedPath);
                Logger.LogError(ex, "Encryption Error", "Could not encrypt " + name + ": " + ex.Message);
                return false;
            }
        }

        public static bool decryptQVDFile(string name, string path, string destFolder)
        {
            // Strips the extension without regard to case, so a name made by encryptQVDFile gets
            // its original name back. A name without the extension is kept unchanged.
            string decryptedName = name.EndsWith(Constants.QVD_ENCRYPTION_EXTENSION, StringComparison.OrdinalIgnoreCase)
                ? name.Substring(0, name.Length - Constants.QVD_ENCRYPTION_EXTENSION.Length) : name;
            string decryptedPath = Path.Combine(destFolder, decryptedName);
            try
            {
                byte[] encryptionKey, authenticationKey;
                deriveKeys(Constants.ENCRYPTED_FILE_DESTINATION_OBJECT.encryption_key, out encryptionKey, out authenticationKey);
                using (FileStream input = File.OpenRead(path))
                {
                    // Everything between the 16-byte IV and the 32-byte tag is ciphertext. For
                    // example, a 1,072-byte file holds 1,024 bytes of ciphertext, and a file under
                    // 48 bytes gives a negative length.
                    long cipherLength = input.Length - IV_SIZE - TAG_SIZE;
                    byte[] iv = new byte[IV_SIZE];
                    byte[] storedTag = new byte[TAG_SIZE];
                    // The whole file is authenticated before a byte is decrypted, so a wrong key or a
                    // damaged file leaves no output behind.
                    if (cipherLength < 0 || readFully(input, iv, IV_SIZE) < IV_SIZE)
                    {
                        // This is reached before any output file is opened, so nothing is left to
                        // delete.
                        Logger.DisplayLogInfo(name + " is not an encrypted QVD file.", "Decryption Error");
                        return false;
                    }
                    using (HMACSHA256 hmac = new HMACSHA256(authenticationKey))
                    {
                        hmac.TransformBlock(iv, 0, IV_SIZE, null, 0);
                        // Reads exactly cipherLength bytes, which leaves the stream at the first
                        // tag byte for the read below.
                        copyBytes(input, cipherLength, (buffer, count) => hmac.TransformBlock(buffer, 0, count, null, 0));
                        hmac.TransformFinalBlock(new byte[0], 0, 0);
                        readFully(input, storedTag, TAG_SIZE);
                        if (!sameBytes(hmac.Hash, storedTag))
                        {
                            Logger.DisplayLogInfo("Could not decrypt " + name + ": the key does not match the one it was encrypted with, or the file is damaged.", "Decryption Error");
                            return false;
                        }
                    }
                    // Rewinds to the first ciphertext byte for the second pass, which now
                    // decrypts.
                    input.Position = IV_SIZE;
                    using (Aes aes = Aes.Create())
                    using (FileStream output = new FileStream(decryptedPath, FileMode.Create, FileAccess.Write))
                    {
                        aes.Key = encryptionKey;
                        aes.IV = iv;
                        // Disposing the CryptoStream flushes the last block and removes padding.
                        // It also closes output.
                        using (CryptoStream plain = new CryptoStream(output, aes.CreateDecryptor(), CryptoStreamMode.Write))
                        {
                            copyBytes(input, cipherLength, (buffer, count) => plain.Write(buffer, 0, count));
                        }
                    }
                }
                Logger.LogInfo("Decrypted " + path + " to " + decryptedPath);
                return true;
            }
            catch (Exception ex)
            {
                if (File.Exists(decryptedPath))
                    File.Delete(decryptedPath);
                Logger.LogError(ex, "Decryption Error", "Could not decrypt " + name + ": " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The decoded key is an HMAC-SHA256 key over two fixed labels, giving two different
        /// 32-byte keys. 32 bytes also sets AES to 256 bits. A string that is not valid Base64
        /// throws, and the callers catch it.
        /// </summary>
        private static void deriveKeys(string keyString, out byte[] encryptionKey, out byte[] authenticationKey)
        {
            byte[] key = Convert.FromBase64String(keyString);
            using (HMACSHA256 kdf = new HMACSHA256(key))
            {
                encryptionKey = kdf.ComputeHash(Encoding.ASCII.GetBytes("QVD encryption key"));
                authenticationKey = kdf.ComputeHash(Encoding.ASCII.GetBytes("QVD authentication key"));
            }
        }

        /// <summary>
        /// Passes exactly count bytes to write in chunks of at most BUFFER_SIZE. If the stream ends
        /// early it throws EndOfStreamException instead of looping forever.
        /// </summary>
        private static void copyBytes(Stream input, long count, Action<byte[], int> write)
        {
            byte[] buffer = new byte[BUFFER_SIZE];
            while (count > 0)
            {
                // Math.Min keeps the value at or below 81,920, so the cast to int cannot overflow.
                int read = input.Read(buffer, 0, (int)Math.Min(buffer.Length, count));
                if (read == 0)
                    throw new EndOfStreamException();
                write(buffer, read);
                count -= read;
            }
        }

        /// <summary>
        /// Loops because Stream.Read may return fewer bytes than asked for. The result is below
        /// count only at end of stream.
        /// </summary>
        private static int readFully(Stream input, byte[] buffer, int count)
        {
            int total = 0, read;
            while (total < count && (read = input.Read(buffer, total, count - total)) > 0)
                total += read;
            return total;
        }

        private static bool sameBytes(byte[] a, byte[] b)
        {
            // Starting from the XOR of the lengths makes arrays of different lengths unequal.
            // OR-ing every byte difference makes the loop visit all positions, wherever the first
            // mismatch is.
            int difference = a.Length ^ b.Length;
            for (int i = 0; i < a.Length && i < b.Length; i++)
                difference |= a[i] ^ b[i];
            return difference == 0;
        }
    }
}
