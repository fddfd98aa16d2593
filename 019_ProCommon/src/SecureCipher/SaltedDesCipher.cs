/*
 * Turns text into DES ciphertext written out as characters, wraps it in random characters drawn
 * from paddingCharacters, and reverses the process. EncryptWithPadding produces
 * leadingPaddingLength random picks, then the text form of EncryptDes, then trailingPaddingLength
 * random picks. EncryptWithRandomPrefix puts prefixLength random picks and an MD5 digest of
 * hashSalt plus the id in front of that. Decryption strips the same fixed counts and checks the
 * recomputed digest, so both sides must share hashSalt, the three lengths and the key. Every
 * failure along the way comes back as an empty string rather than an exception.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace SecureCipher
{
    internal class SaltedDesCipher : Pro.Common.MyCryptographyInterface
    {
        /// <summary>
        /// Mixed with the id before hashing; if the encrypting and decrypting sides hold different
        /// values, DecryptAdvanced rejects every input.
        /// </summary>
        private string hashSalt;
        /// <summary>
        /// Key used by the entry points that take no key argument.
        /// </summary>
        private string defaultKey;
        /// <summary>
        /// Number of random picks put in front of the salt digest, and the exact number of
        /// characters DecryptAdvanced removes unread.
        /// </summary>
        private int prefixLength;
        /// <summary>
        /// Together with trailingPaddingLength, the number of random picks around the DES text;
        /// DecryptWithPadding strips exactly this many characters from each end.
        /// </summary>
        private int leadingPaddingLength;
        private int trailingPaddingLength;
        /// <summary>
        /// Source for all random padding. Each entry is appended whole, so decryption's fixed-count
        /// stripping lines up only when every entry is one character long. An empty array throws as
        /// soon as any length is positive, because random.Next(0) returns 0 and index 0 does not
        /// exist.
        /// </summary>
        private string[] paddingCharacters;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string AdvKeyEncrypt(string text,long id)
        {
            return
                EncryptWithRandomPrefix(text,
                                        id,
                                        defaultKey);
        }
        /// <summary>
        /// Example with prefixLength 3, leading 2 and trailing 2: the result is three random
        /// characters, the salt digest for id, two random characters, the DES text, and two more
        /// random characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string EncryptWithRandomPrefix(string text,
                                              long id,
                                              string key)
        {
            var random =
                new Random();
            var prefix =
                string.Empty;
            for(var i = 0;
                i < prefixLength;
                i++)
            {
                prefix +=
                    paddingCharacters[random.Next(paddingCharacters.Length)];
            }
            // The digest depends only on hashSalt and id, not on text, so every message under one
            // id carries the same digest; DecryptAdvanced recomputes it to confirm the id.
            var saltHash =
                MD5Encrypt(hashSalt + id);
            var cipherText =
                EncryptWithPadding(text,
                                   key);
            return prefix + saltHash + cipherText;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string MyEncryption(string text)
        {
            return
                EncryptWithPadding(text,
                                   defaultKey);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string EncryptWithPadding(string text,
                                         string key)
        {
            var random =
                new Random();
            var leading =
                string.Empty;
            for(var i = 0;
                i < leadingPaddingLength;
                i++)
            {
                leading +=
                    paddingCharacters[random.Next(paddingCharacters.Length)];
            }
            var trailing =
                string.Empty;
            for(var i = 0;
                i < trailingPaddingLength;
                i++)
            {
                trailing +=
                    paddingCharacters[random.Next(paddingCharacters.Length)];
            }
            // If EncryptDes fails it returns an empty string, so the result is padding only;
            // DecryptWithPadding then rejects it because its length is not greater than the
            // padding total.
            var cipherText =
                EncryptDes(text,
                           key);
            return leading + cipherText + trailing;
        }
        /// <summary>
        /// The bytes come from Encoding.Default, which follows the machine's code page on .NET
        /// Framework, so non-ASCII input can hash differently on different machines. BitConverter's
        /// output then goes through a replacement and is lowercased.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string MD5Encrypt(string text)
        {
            var md5CryptoServiceProvider =
                new
                    MD5CryptoServiceProvider();
            var hash =
                BitConverter.ToString(md5CryptoServiceProvider.ComputeHash(Encoding.Default.GetBytes(text)));
            hash =
                hash.Replace(z0Mwj14dvwyNIO0xGv.lfsP3YSXQJIocDqSgR.OgWKK5BwXL(372),
                             string.Empty);
            return hash.ToLower();
        }
        /// <summary>
        /// Like MD5Encrypt, but only the 8 bytes at offsets 4 through 11 of the 16-byte digest are
        /// formatted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string MD5Encrypt16(string text)
        {
            var md5CryptoServiceProvider =
                new
                    MD5CryptoServiceProvider();
            var hash =
                BitConverter.ToString(md5CryptoServiceProvider.ComputeHash(Encoding.Default.GetBytes(text)),
                                      4,
                                      8);
            hash =
                hash.Replace(z0Mwj14dvwyNIO0xGv.lfsP3YSXQJIocDqSgR.OgWKK5BwXL(378),
                             string.Empty);
            return hash.ToLower();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string EncryptDes(string text,
                                  string key)
        {
            try
            {
                var dESCryptoServiceProvider =
                    new
                        DESCryptoServiceProvider();
                // DES requires an 8-byte key and an 8-byte IV, so a key that is not exactly eight
                // ASCII characters throws here; the catch turns that into an empty string.
                dESCryptoServiceProvider.Key =
                    Encoding.ASCII.GetBytes(key);
                dESCryptoServiceProvider.IV =
                    Encoding.ASCII.GetBytes(key);
                var stringBuilder =
                    new
                        StringBuilder();
                using var memoryStream =
                    new
                        MemoryStream();
                using var cryptoStream =
                    new
                        CryptoStream(memoryStream,
                                     dESCryptoServiceProvider.CreateEncryptor(),
                                     CryptoStreamMode.Write);
                var bytes =
                    Encoding.UTF8.GetBytes(text);
                cryptoStream.Write(bytes,
                                   0,
                                   bytes.Length);
                // FlushFinalBlock writes the padded last block; without it the final bytes would
                // be missing from memoryStream.
                cryptoStream.FlushFinalBlock();
                // Each ciphertext byte goes through the same format string; DecryptDes reads the
                // result back two characters per byte as hex.
                foreach(var b in memoryStream.ToArray())
                {
                    stringBuilder.AppendFormat(z0Mwj14dvwyNIO0xGv.lfsP3YSXQJIocDqSgR.OgWKK5BwXL(384),
                                               b);
                }
                return stringBuilder.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string AdvKeyDecryption(string text,long id)
        {
            return
                DecryptAdvanced(text,
                                id,
                                defaultKey);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string DecryptAdvanced(string text,
                                      long id,
                                      string key)
        {
            // Input must be strictly longer than the prefix, so text made only of the prefix is
            // rejected. Example with prefixLength 3: "abcRest" becomes "Rest".
            if(string.IsNullOrEmpty(text) == false && text.Length > prefixLength)
            {
                text =
                    text.Remove(0,
                                prefixLength);
            }
            else
            {
                return string.Empty;
            }
            var saltHash =
                MD5Encrypt(hashSalt + id);
            // Guards the Substring call below, which would throw if the remaining text were
            // shorter than the digest.
            if(saltHash.Length > text.Length)
            {
                return string.Empty;
            }
            // This string.Compare overload is culture-sensitive, not ordinal. A digest from a
            // different id or hashSalt returns empty before any decryption is tried.
            if(0 != string.Compare(text.Substring(0,
                                                  saltHash.Length),
                                   saltHash))
            {
                return string.Empty;
            }
            text =
                text.Remove(0,
                            saltHash.Length);
            return
                DecryptWithPadding(text,
                                   key);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string MyDecryption(string text)
        {
            return
                DecryptWithPadding(text,
                                   defaultKey);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string DecryptWithPadding(string text,
                                         string key)
        {
            // Example with leading 2 and trailing 3: a 10-character input loses 2 characters from
            // the front and 3 from the back, leaving 5 for DecryptDes. Inputs of 5 characters or
            // fewer return empty.
            if(string.IsNullOrEmpty(text) == false && text.Length > leadingPaddingLength + trailingPaddingLength)
            {
                if(leadingPaddingLength > 0)
                {
                    text =
                        text.Remove(0,
                                    leadingPaddingLength);
                }
                if(trailingPaddingLength > 0)
                {
                    text =
                        text.Remove(text.Length - trailingPaddingLength);
                }
                return
                    DecryptDes(text,
                               key);
            }
            return string.Empty;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string DecryptDes(string text,
                                  string key)
        {
            try
            {
                var dESCryptoServiceProvider =
                    new
                        DESCryptoServiceProvider();
                dESCryptoServiceProvider.Key =
                    Encoding.ASCII.GetBytes(key);
                dESCryptoServiceProvider.IV =
                    Encoding.ASCII.GetBytes(key);
                var result =
                    string.Empty;
                using var memoryStream =
                    new
                        MemoryStream();
                using var cryptoStream =
                    new
                        CryptoStream(memoryStream,
                                     dESCryptoServiceProvider.CreateDecryptor(),
                                     CryptoStreamMode.Write);
                // Integer division drops an odd last character, so 5 remaining characters give 2
                // bytes.
                var array =
                    new
                        byte[text.Length / 2];
                for(var i = 0;
                    i < text.Length / 2;
                    i++)
                {
                    // Convert.ToInt32 with base 16 throws FormatException on a pair that is not
                    // hex; the first catch turns it into an empty string.
                    var value =
                        Convert.ToInt32(text.Substring(i * 2,
                                                       2),
                                        16);
                    array[i] =
                        (byte)value;
                }
                cryptoStream.Write(array,
                                   0,
                                   array.Length);
                // A wrong key or damaged text typically fails the padding check here with a
                // CryptographicException, which the general catch turns into an empty string.
                cryptoStream.FlushFinalBlock();
                result =
                    Encoding.UTF8.GetString(memoryStream.ToArray());
                return result;
            }
            catch(FormatException)
            {
                return string.Empty;
            }
            catch(Exception)
            {
                return string.Empty;
            }
        }
    }
}
